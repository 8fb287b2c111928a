// Stand-ins for the Android billing bridges (the A-game one, myPurchaseLogic, and the H-game one,
// CmBillingLogic). The store is not here: each keeps the name of the object the store would answer
// and never reports a purchase.
using UnityEngine;

public class myPurchaseLogic : MonoBehaviour
{
	public string callbackObject;

	public void initAndroidClass(string objectName)
	{
		callbackObject = objectName;
	}
}

public class CmBillingLogic : MonoBehaviour
{
	public string callbackObject;

	public void initHgameSDK(string objectName)
	{
		callbackObject = objectName;
	}
}
