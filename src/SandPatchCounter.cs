using UnityEngine;
using UnityEngine.UI;

public class SandPatchCounter : MonoBehaviour {
	public GameObject[] props;
	/// <summary>
	/// Static, so this count is shared by every collector; it is reset each time the level starts.
	/// </summary>
	public static int countersand;
	public Text totalObj;

	void Start () {
		countersand = 0;
		// The total shown is the number of child patches under this object, for example " / 5" for
		// five children.
		totalObj.text = " / " + transform.childCount.ToString ();
		props = new GameObject[transform.childCount];
		for (int i = 0; i < transform.childCount; i++){
			props [i] = transform.GetChild(i).gameObject;
		}
	}
		
}
