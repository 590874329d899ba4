/*
 * Spins a blade by speedR degrees each frame and slides it sideways, reversing at "Back" triggers
 * without mirroring. Touching the player destroys obj, stops the blade and shows Censured, and the
 * blade itself stays.
 */
using UnityEngine;
public class ASaw : MonoBehaviour {
	public float speedR = 1f;
	public float maxSpeed = 10f;
	public float Speed = 1f;
	public GameObject obj;
	public GameObject Censured;
	void Update () {
		transform.Rotate (new Vector3 (0, 0, speedR));
	}

	public void FixedUpdate()
	{

		GetComponent<Rigidbody2D>().velocity = new Vector2 (Speed * maxSpeed, GetComponent<Rigidbody2D>().velocity.y);

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Back") {
			Speed = Speed  * -1;
		}
		if (other.tag == "Player") {
			Destroy (obj);
			Speed = Speed * 0;
			Censured.SetActive(true);
			
		}
	}
}
