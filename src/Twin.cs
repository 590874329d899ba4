/*
 * Shows Winner when this object enters a "Milk2" trigger.
 */
using UnityEngine;

public class Twin : MonoBehaviour {
	public GameObject Winner;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Milk2") {
			
			Winner.SetActive (true);
	
		}
	}
}
