using UnityEngine;

public class UIText : MonoBehaviour
{
	public string text;
}
