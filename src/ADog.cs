/*
 * Moves a patrolling enemy sideways at Speed times maxSpeed while keeping its vertical speed. A
 * "Back" trigger turns it and mirrors its sprite, and touching the player destroys obj, shows Woof
 * and removes the enemy.
 */
using UnityEngine;

public class ADog : MonoBehaviour {


	public void FixedUpdate()
	{

		GetComponent<Rigidbody2D>().velocity = new Vector2 (Speed * maxSpeed, GetComponent<Rigidbody2D>().velocity.y);

	}
	bool isFacingRight = true;
	public GameObject obj;
	public GameObject Woof;
	public float maxSpeed = 10f;
	public float Speed = 1f;
	void Flip()
	{
		isFacingRight = !isFacingRight;
		Vector3 Scaler = transform.localScale;
		Scaler.x *= -1;
		transform.localScale = Scaler;
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Back") {
			Speed = Speed * -1;
			Flip();
		}
		if (other.tag == "Player") {
			Destroy (obj);
			Speed = Speed * 0;
			Woof.SetActive (true);
			Destroy (gameObject);
		}
	}
}
