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
		totalObj.text = " / "+transform.childCount.ToString();
        props = new GameObject[transform.childCount];
		for (int i = 0; i < transform.childCount; i++)
		{
			props[i] = transform.GetChild(i).gameObject;
		}
	}
}
