/*
 * Any collider entering enables the parking BoxCollider, but only once the forklift trigger has
 * marked the box as picked.
 */
using UnityEngine;

public class ForkLifterParkingTriger : MonoBehaviour
{
	public GameObject parking;

    
    private void OnTriggerEnter(Collider col)
    {
        if(Gameplay_Script_Handler.gsh.isBoxPicked){
			parking.GetComponent<BoxCollider>().enabled = true;
		}

    }
}
