/*
 * Checks UI pieces. These are titles that TitleManager attaches to targets, with pooling and
 * networked RPC modes; the rate prompt that blinks after enough play time; RoundText bending a
 * mesh onto an arc; and the Test component's console output.
 */
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class UiTests : SceneTest
{
	/// <summary>
	/// Each call builds a new TitleManager with the given RPC mode and registers a Title prefab
	/// with an empty label and an offset of one unit up.
	/// </summary>
	TitleManager Titles(RPCMode mode)
	{
		TitleManager manager = Make<TitleManager>();
		manager.network = manager.gameObject.AddComponent<NetworkView>();
		manager.mode = mode;
		manager.titlePrefab = Host.AddAsset("Title", Make<Title>());
		manager.titlePrefab.label = manager.titlePrefab.gameObject.AddComponent<UIText>();
		manager.titlePrefab.offset = Vector3.up;
		return manager;
	}

	[Fact]
	public void TitleFollowsItsTargetAndGoesBackToThePoolWhenItDies()
	{
		Target target = Make<Target>();
		TitleManager manager = Titles(RPCMode.All);
		manager.AddTitleTo(target, "Tower");
		Title title = Assert.Single(Object.FindObjectsOfType<Title>());
		Assert.Equal("Tower", title.label.text);

		target.position = new Vector3(3, 0, 0);
		// LateUpdate puts the title at target position plus offset: (3,0,0)+(0,1,0).
		title.gameObject.SendMessage("LateUpdate");
		Assert.True(title.position == new Vector3(3, 1, 0));

		target.Destroy();
		// Destroying the target sends its title back to the pool, so none is left in the scene.
		Assert.Empty(Object.FindObjectsOfType<Title>());

		// A title given back when its target dies without being destroyed serves the next target,
		// whatever then becomes of the dead one.
		Target dead = Make<Target>();
		manager.AddTitleTo(dead, "Bunker");
		dead.armor.Apply(new Damage { amount = 1 });
		title.gameObject.SendMessage("LateUpdate");
		Target next = Make<Target>();
		manager.AddTitleTo(next, "Depot");
		dead.Destroy();
		Assert.Same(next, Assert.Single(Object.FindObjectsOfType<Title>()).target);
	}

	[Fact]
	public void NetworkedTargetGetsItsTitleByRpcWhileAlive()
	{
		Target target = Make<Target>();
		target.gameObject.AddComponent<NetworkView>();
		// In Server mode a networked target gets no local title; in All mode it does.
		Titles(RPCMode.Server).AddTitleTo(target, "Hangar");
		Assert.Empty(Object.FindObjectsOfType<Title>());

		Titles(RPCMode.All).AddTitleTo(target, "Hangar");
		Assert.Same(target, Assert.Single(Object.FindObjectsOfType<Title>()).target);

		target.armor.Apply(new Damage { amount = 1 });
		// Once the target has died, another All-mode call adds no title, and only the earlier one
		// remains.
		Titles(RPCMode.All).AddTitleTo(target, "Hangar");
		Assert.Single(Object.FindObjectsOfType<Title>());
	}

	RateMe Rate(float playTime)
	{
		// Game.time must be set before Start, which decides whether the prompt blinks.
		Game.time = playTime;
		RateMe rate = Make<RateMe>();
		rate.blinkAnimation = rate.gameObject.AddComponent<UIAnimationClip>();
		rate.gameObject.AddComponent<Animation>();
		rate.googlePlayLink = "full";
		rate.googlePlayFreeLink = "free";
		rate.gameObject.SendMessage("Start");
		return rate;
	}

	[Fact]
	public void RatePromptBlinksAfterGameTimeAndOpensTheFreeLink()
	{
		Game.freeVersion = true;
		RateMe rate = Rate(700);
		Assert.True(rate.GetComponent<Animation>().isPlaying);

		// Rating stops the blink and opens the free link because Game.freeVersion is set. A prompt
		// created afterwards with the same 700 s does not blink.
		rate.Rate();

		Assert.False(rate.GetComponent<Animation>().isPlaying);
		Assert.Equal("free", Application.openedURL);
		Assert.False(Rate(700).GetComponent<Animation>().isPlaying);
	}

	[Fact]
	public void RatePromptStaysStillBeforeGameTime()
	{
		Assert.False(Rate(500).GetComponent<Animation>().isPlaying);
	}

	[Fact]
	public void RoundTextBendsOntoAnArc()
	{
		RoundText text = Make<RoundText>();
		text.meshFilter = text.gameObject.AddComponent<MeshFilter>();
		// Arc length of a quarter circle of text.radius, so the mesh spans 90 degrees with its
		// middle vertex at the top.
		float quarter = Mathf.PI * text.radius / 2;
		text.meshFilter.sharedMesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(quarter / 2, 1, 0), new Vector3(quarter, 0, 0) } };

		text.Apply();

		Vector3[] bent = text.meshFilter.sharedMesh.vertices;
		// The ends bend 45 degrees each way; the numbers fit a radius of 20: 20·sin45 = 14.142 and
		// 20·(1−cos45) = 5.858.
		Assert.True((bent[0] - new Vector3(-14.142f, -5.858f, 0)).magnitude < 1e-3f);
		Assert.True((bent[1] - new Vector3(0, 1, 0)).magnitude < 1e-3f);
		Assert.True((bent[2] - new Vector3(14.142f, -5.858f, 0)).magnitude < 1e-3f);
	}

	[Fact]
	public void DebugTestLogsIntegerDivision()
	{
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Make<Test>().gameObject.SendMessage("Start");
		// Standard output is restored so later tests are not captured. The Test component's Start
		// prints "2".
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.Equal("2", log.ToString().Trim());
	}
}
