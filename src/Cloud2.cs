/*
 * Drifts a cloud sideways at Speed units per second and destroys it at a "Back" trigger.
 */
using UnityEngine;

public class Cloud2 : MonoBehaviour {

	public float Speed = -1f;


	public void FixedUpdate()
	{

		GetComponent<Rigidbody2D>().velocity = new Vector2 (Speed, GetComponent<Rigidbody2D>().velocity.y);

	}

	void OnTriggerEnter2D(Collider2D other)
	{
	
		if (other.tag == "Back") {
			Destroy (gameObject);
	
		}
	}
}
