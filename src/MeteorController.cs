/*
 * Removes this object as soon as the player enters its trigger.
 */
using UnityEngine;

public class MeteorController : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player") {
			Destroy (gameObject);
		}




	}
}
