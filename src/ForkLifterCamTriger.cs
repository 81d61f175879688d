/*
 * Shows the mini camera and front slider while a collider tagged rod is inside this trigger, and
 * marks the box as picked on entry; leaving hides both but keeps the flag set.
 */
using UnityEngine;

public class ForkLifterCamTriger : MonoBehaviour
{
	public GameObject miniCam;
	public GameObject frontSlider;

    
    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("rod")){
			miniCam.SetActive(true);
			frontSlider.SetActive(true);

			Gameplay_Script_Handler.gsh.isBoxPicked = true;

		}

    }
	private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("rod")){
			miniCam.SetActive(false);
			frontSlider.SetActive(false);

		}

    }
}
