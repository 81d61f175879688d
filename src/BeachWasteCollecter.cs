/*
 * Counts cleaner-tagged objects entering this trigger, destroying each and showing the shared
 * static count on screen; the eighth one completes the level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BeachWasteCollecter : MonoBehaviour {

	public AudioSource beep;
	public Text CollectedObj;
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("cleaner"))
		{
			Destroy(other.gameObject);
			beep.Play();
			GarbageCollecterCounter.counter++;
			CollectedObj.text = GarbageCollecterCounter.counter.ToString();
			// Equality means only the pickup that makes the count exactly 8 starts the delay.
			if(GarbageCollecterCounter.counter == 8)
			{
				StartCoroutine(DelayLevelComplete());
			}
		}
	}

	IEnumerator DelayLevelComplete()
	{
		yield return new WaitForSeconds (3f);
        Gameplay_Script_Handler.gsh.level_complete_dailoug();
	}

}
