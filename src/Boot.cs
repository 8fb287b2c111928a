/*
 * Runs the startup sequence. It creates a persistent object and, on Android, attaches one billing
 * component chosen by Common.ANDROID_PAY_TYPE, initialized with that object's name. It can then
 * open mission ranges, copies inspector flags into Game, applies patches in array order, and
 * finally loads sceneName.
 */
using UnityEngine;

public class Boot : MonoBehaviour {
	public Patch[] patches;
	public string sceneName;

	public bool freeVersion;
	public bool debugMode;

	void Start() {

        GameObject obj = new GameObject(Common.DYNAIMC_GAMEOBJECT_NAME);
        // The object is kept across scene loads, so the billing component attached below survives
        // the LoadLevel call at the end.
        DontDestroyOnLoad(obj);
        if (Application.platform == RuntimePlatform.Android) {
            if (Common.ANDROID_PAY_TYPE == Common.ANDROID_PAY_TYPE_A_GAME) {
                myPurchaseLogic p = obj.AddComponent<myPurchaseLogic>();
                p.initAndroidClass(Common.DYNAIMC_GAMEOBJECT_NAME);
            } else if (Common.ANDROID_PAY_TYPE == Common.ANDROID_PAY_TYPE_H_GAME ||
                       Common.ANDROID_PAY_TYPE == Common.ANDROID_PAY_TYPE_BOTH_NET) {
                CmBillingLogic cm = obj.AddComponent<CmBillingLogic>();
                cm.initHgameSDK(Common.DYNAIMC_GAMEOBJECT_NAME);
            }
        }
        
        if (Common.GAME_LEVLE_OPEND) {
              // Opens four consecutive ranges: 0 to PLAYER_LEVEL_LIMIT[0], then [0] to [1], up to
              // [2] to [3]. PLAYER_LEVEL_LIMIT therefore needs at least four entries.
              for (int level = 0 ; level <= 3 ; level ++) {
                  if (level == 0) {
                      Common.openMissionData(0,Common.PLAYER_LEVEL_LIMIT[level]);
                      continue;
                  }
                  Common.openMissionData(Common.PLAYER_LEVEL_LIMIT[level-1],
                                         Common.PLAYER_LEVEL_LIMIT[level]);
                
             }
        }
		Game.sound = PlayerProfileEditor.sound;

		Game.freeVersion = freeVersion;
		Game.debugMode = debugMode;
        // Patches run after the Game settings are copied and before the scene loads.
        for (int i = 0; i < patches.Length; i++)
            patches[i].Apply();

		LoadLevel(sceneName);
	}

	public void LoadLevel(string levelName) {

		Application.LoadLevel(levelName);
	}
}
