/*
 * Keeps a configured list of airplanes and stores their unlock flags and per-plane state values in
 * PlayerPrefs. Find locates the tagged object, or else loads a resource with the same name. It
 * then seeds the key for index 0 and refreshes each entry's m_lock from whether that plane's key
 * exists. State values live under keys built from FORMAT and the plane index, and a missing key
 * reads as 0. FindPlaneWithState and ClearPlanesState both go through Find, so every call re-reads
 * the unlock flags.
 */
using UnityEngine;

public class AirplaneData : MonoBehaviour {
    private const string TAG = "AirplaneData";
    private const string FORMAT = "Plane{0}Notifier";

	public AirplaneInfo[] airplaneList;
	[System.Serializable]
	public class AirplaneInfo {
		public string name;
        public int price;
        public int armor;
        public int speed;
        public int attack;
        public bool m_lock;
	}

    private void initData() {
        // Plane 0 always gets its key here, so after initData it always reads as unlocked.
        if (!PlayerPrefs.HasKey(Common.TAG_FIRST_EDIT_NICKNAME + 0)) {
            PlayerPrefs.SetInt(Common.TAG_FIRST_EDIT_NICKNAME + 0, 10086);
        }
        initAirplaneData();
    }

    public void initAirplaneData() {
        for (int i = 0; i < airplaneList.Length; i++) {
            AirplaneInfo info = airplaneList[i];
            // Only the key's presence matters; the stored value is never read.
            info.m_lock = PlayerPrefs.HasKey(Common.TAG_FIRST_EDIT_NICKNAME + i);
        }
    }

    public static AirplaneData Find() {
        GameObject gameObject = GameObject.FindWithTag(TAG);
        if (gameObject == null) {
            gameObject = (GameObject)Resources.Load(TAG);
        }
        AirplaneData data = gameObject.GetComponent<AirplaneData>();
        data.initData();
        return data;
    }

    public static int FindPlaneWithState(int medalCount, int state) {
        AirplaneData data = Find();
        int target = -1;
        for (int i = 0; i < data.airplaneList.Length; i++) {
            // A plane qualifies if it is affordable or unlocked and its stored state matches.
            // Because target is overwritten on each match, the highest matching index wins, and -1
            // means no match. Example: with medalCount 50, prices 0, 40 and 100, and all states 0,
            // the result is 1.
            if ((data.airplaneList[i].price <= medalCount || data.airplaneList[i].m_lock) && GetPlaneState(i) == state) {
                target = i;
            }
        }
        return target;
    }

    public static void SetPlaneState(int planeType, int state) {
        PlayerPrefs.SetInt(string.Format(FORMAT, planeType), state);
    }

    public static int GetPlaneState(int planeType) {
        // For plane 2 the key is "Plane2Notifier".
        string tag = string.Format(FORMAT, planeType);
        return PlayerPrefs.HasKey(tag) ? PlayerPrefs.GetInt(tag) : 0;
    }

    public static void ResetPlaneState(int planeType) {
        string tag = string.Format(FORMAT, planeType);
        if (PlayerPrefs.HasKey(tag)) {
            PlayerPrefs.DeleteKey(tag);
        }
    }

    public static void ClearPlanesState() {
        AirplaneData data = Find();
        for (int i = 0; i < data.airplaneList.Length; i++) {
            // Only state keys are removed; unlock keys stay.
            ResetPlaneState(i);
        }
    }
}
