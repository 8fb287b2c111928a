using UnityEngine;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int a=5;
		int i=2;
		// Integer division happens before the float conversion, so f is 2, not 2.5.
		float f=a/i;

		Debug.Log(f);

	}
	
	void FixedUpdate () {
	
	}
}
