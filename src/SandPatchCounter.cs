using UnityEngine;
using UnityEngine.UI;

public class SandPatchCounter : MonoBehaviour {
	public GameObject[] props;
	/// <summary>
	/// Static, so this count is shared by every collector and is not reset by anything shown here.
	/// </summary>
	public static int countersand;
	public Text totalObj;

	void Start () {
		// The total shown is the number of child patches under this object, for example " / 5" for
		// five children.
		totalObj.text = " / " + transform.childCount.ToString ();
		props = new GameObject[transform.childCount];
		for (int i = 0; i < transform.childCount; i++){
			props [i] = transform.GetChild(i).gameObject;
		}
	}
		
}
