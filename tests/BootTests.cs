/*
 * Checks Boot's Start through the scene it leaves behind. It should pick a billing bridge by
 * platform and pay type, open missions, copy stored preferences and flags into Game, run patches
 * that delete PlayerPrefs keys, load the configured scene and remove itself. Each run starts from
 * the flags SceneTest resets, so the pay type is H_GAME unless a test changes it.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BootTests : SceneTest
{
	[Fact]
	public void BootOnAndroidKeepsBillingObjectOpensLevelsSetsFlagsPatchesAndLoadsScene()
	{
		Application.platform = RuntimePlatform.Android;
		// With GAME_LEVLE_OPEND set, 28 of the 30 missions end up open and index 28 stays closed.
		Common.GAME_LEVLE_OPEND = true;
		CampaignData campaign = Make<CampaignData>("CampaignData");
		campaign.missionData = Enumerable.Range(0, 30).Select(i => new MissionData()).ToArray();
		PlayerPrefs.SetInt("Sound", 0);
		PlayerPrefs.SetInt("Plane1Notifier", 2);
		Boot boot = Make<Boot>();
		boot.sceneName = "Level1";
		boot.freeVersion = true;
		boot.debugMode = true;
		boot.patches = new[] { new Patch { name = "planes", keys = new[] { "Plane1Notifier" } } };

		boot.gameObject.SendMessage("Start");

		// Under the default H_GAME pay type on Android, exactly one CmBillingLogic is created, and
		// it uses Common.DYNAIMC_GAMEOBJECT_NAME both as its object name and as its callback
		// target.
		CmBillingLogic billing = Assert.Single(Object.FindObjectsOfType<CmBillingLogic>());
		Assert.Equal(Common.DYNAIMC_GAMEOBJECT_NAME, billing.gameObject.name);
		Assert.Equal(Common.DYNAIMC_GAMEOBJECT_NAME, billing.callbackObject);
		Assert.Empty(Object.FindObjectsOfType<myPurchaseLogic>());
		Assert.Empty(Object.FindObjectsOfType<Boot>());
		Assert.Equal(28, campaign.missionData.Count(m => m.status == MissionData.Status.Open));
		Assert.Equal(MissionData.Status.Closed, campaign.missionData[28].status);
		Assert.False(Game.sound);
		Assert.True(Game.freeVersion && Game.debugMode);
		// The "planes" patch deletes every key in its list, so the stored value 2 is gone.
		Assert.False(PlayerPrefs.HasKey("Plane1Notifier"));
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	/// <summary>
	/// Builds a bare Boot with the given patches and runs Start once, so tests can call it
	/// repeatedly.
	/// </summary>
	static void Boot(params Patch[] patches)
	{
		Boot boot = Make<Boot>();
		boot.patches = patches;
		boot.gameObject.SendMessage("Start");
	}

	[Fact]
	public void BootPicksTheBridgeByPayTypeAndPlatform()
	{
		Boot();
		// Off Android, Boot creates no bridge and removes itself, leaving no MonoBehaviour at all.
		// Game.sound keeps the true that SceneTest sets.
		Assert.Empty(Object.FindObjectsOfType<MonoBehaviour>());
		Assert.True(Game.sound);

		Application.platform = RuntimePlatform.Android;
		// Switching to A_GAME makes Boot create myPurchaseLogic in place of CmBillingLogic.
		Common.ANDROID_PAY_TYPE = Common.ANDROID_PAY_TYPE_A_GAME;
		Boot();
		Assert.Equal(Common.DYNAIMC_GAMEOBJECT_NAME, Assert.Single(Object.FindObjectsOfType<myPurchaseLogic>()).callbackObject);
		Assert.Empty(Object.FindObjectsOfType<CmBillingLogic>());
	}

	[Fact]
	public void PatchRunsOnlyOnce()
	{
		Patch patch = new Patch { name = "once", keys = new[] { "key" } };
		PlayerPrefs.SetInt("key", 1);
		Boot(patch);
		PlayerPrefs.SetInt("key", 2);
		// The second Boot runs the same patch name again but leaves the new value 2, so a patch
		// that has already run is not repeated.
		Boot(patch);
		Assert.Equal(2, PlayerPrefs.GetInt("key"));
	}
}
