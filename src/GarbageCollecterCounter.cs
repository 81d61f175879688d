using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Records the number of child props as the total shown after " / ". counter is static, so it is
/// reset each time the level starts.
/// </summary>
public class GarbageCollecterCounter : MonoBehaviour
{
	public GameObject[] props;
	public static int counter;
	public Text totalObj;
    void Start()
    {
		counter = 0;
		totalObj.text = " / "+gameObject.transform.childCount.ToString();
        props = new GameObject[gameObject.transform.childCount];
		for (int i = 0; i < gameObject.transform.childCount; i++)
		{
			props[i] = gameObject.transform.GetChild(i).gameObject;
		}
	}
}
