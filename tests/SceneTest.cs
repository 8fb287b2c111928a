using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share the engine's static state: each starts from an empty scene and fresh game flags.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Reset();
		Game.sound = true;
		Game.freeVersion = Game.debugMode = false;
		Game.time = 0;
		Common.GAME_LEVLE_OPEND = false;
		Common.ANDROID_PAY_TYPE = Common.ANDROID_PAY_TYPE_H_GAME;
	}

	protected static T Make<T>(string tag = "Untagged") where T : Component, new()
	{
		return new GameObject(typeof(T).Name) { tag = tag }.AddComponent<T>();
	}

	/// <summary>
	/// One engine frame of dt seconds for the given objects.
	/// </summary>
	protected static void Frame(float dt, params Component[] objects)
	{
		Time.deltaTime = dt;
		Time.time += dt;
		foreach (string message in new[] { "FixedUpdate", "Update", "LateUpdate" })
			foreach (Component c in objects)
				c.gameObject.SendMessage(message);
	}
}
