/*
 * Drives the player. FixedUpdate checks for ground and applies the move input only while grounded.
 * Update handles keyboard jumps, health drain, reload on death, an ad on every eighth level start
 * and footstep audio. move is written from outside and read only here, and Jump gives other
 * callers the same jump with a sound. Trigger contacts heal the player, win the level, kill the
 * player or play clips, chosen by tag.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class CharacterControllerScript : MonoBehaviour {
	private Animator anim;
	bool isGrounded = false;
	bool isFacingRight = true;
	public Transform groundCheck;
	public LayerMask whatIsGround;
	public Image img;
	public float startHP;
	public GameObject Winner;
	public GameObject TLeft;
	public GameObject TRight;
	public GameObject TJump;
	public GameObject TImage;
	public GameObject TPause;
	public AudioClip TDie;
	public AudioClip TMilk;
	public AudioClip TDog;
	public AudioClip TJumpAudio;
	public AudioClip M;
	public AudioClip TSaw;
	public float maxSpeed = 10f;
	public float speed = 10f;
	public float move { private get; set; }
	public float HPspeed = 1f;
	private float groundRadius = 0.7f;
	public float HP = 100f;
	/// <summary>
	/// Because the field is static, the count survives scene reloads and grows with every Start;
	/// Update resets it at 8, and a "Milk2" win clears it.
	/// </summary>
	static int levelStarts = 0;
	void Start()
	{
		anim = GetComponent<Animator>();
		startHP = HP;
		levelStarts++;
		if (Advertisement.isSupported) {
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		} else {
			Debug.Log ("Platform is not supported");
		}
	}
	public void FixedUpdate()
	{

		isGrounded = Physics2D.OverlapCircle (groundCheck.position, groundRadius, whatIsGround);
		anim.SetBool ("Ground", isGrounded);
		// Returning while airborne leaves velocity and facing untouched, so input steers only on
		// the ground.
		if (!isGrounded)
			return;
		anim.SetFloat ("Speed", Mathf.Abs (move));
		GetComponent<Rigidbody2D>().velocity = new Vector2 (move * maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
		if (move > 0f && !isFacingRight)
			Flip ();

		else if (move < 0f && isFacingRight)
			Flip ();

	}
	public void Update()
	{
		if ((isGrounded) && Input.GetKeyDown (KeyCode.UpArrow))
		{
			anim.SetBool ("Ground", false);
			GetComponent<Rigidbody2D>().AddForce (new Vector2 (0f, 2000f));
	
		}
		// The bar width follows the fraction of startHP that is left: HP 50 of 100 gives a scale
		// of 0.5.
		float amount = HP / startHP;
		img.transform.localScale = new Vector3 (amount, 1, 1);
		// Health drains at 7 times HPspeed per second, so with HPspeed 1, 100 HP lasts about 14
		// seconds.
		HP -= Time.deltaTime * 7 * HPspeed;
		// A restart fires once health rounds to 1 or below, so a large drain cannot step past it.
		if (Mathf.RoundToInt(HP) <= 1) {
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}
		if (levelStarts == 8) {
			levelStarts = 0;
			// Time stays frozen while the ad shows; InMenu.Resume or Restart set it back to 1.
			Time.timeScale = 0;
			if (Advertisement.IsReady ())
				Advertisement.Show ();
		}
		AudioSource footsteps = GetComponent<AudioSource> ();
		if (move > 0f && !footsteps.isPlaying) {
			footsteps.Play ();
		}
		if (move < 0f && !footsteps.isPlaying) {
			footsteps.Play ();
		}
		// Footsteps play while move is non-zero and stop when move is zero or the player is off
		// the ground.
		if (move == 0f && footsteps.isPlaying) {
			footsteps.Stop ();
		}
		if (!isGrounded) {
			
			footsteps.Stop ();
		}

	}
	public  void Jump()
	{
		if (isGrounded) {
			GetComponent<Rigidbody2D>().AddForce (new Vector2 (0f, 2000f));
			AudioSource.PlayClipAtPoint (TJumpAudio, transform.position);
		
		}
	}
	void Flip()
	{
		isFacingRight = !isFacingRight;
		Vector3 Scaler = transform.localScale;
		Scaler.x *= -1;
		transform.localScale = Scaler;
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Milk") {
			other.gameObject.SetActive (false);
			HP = 100;
		}
		if (other.tag == "M") {
			// Destroy takes effect after this call returns, so the "M" clip further down still
			// plays.
			Destroy (gameObject);
		}
		if (other.tag == "Milk2") {
			levelStarts = 0;
			other.gameObject.SetActive (false);
			Winner.SetActive (true);
			TRight.SetActive(false);
			TLeft.SetActive (false);
			TJump.SetActive(false);
			TImage.SetActive (false);
			TPause.SetActive (false);
			// Zeroing HPspeed stops the drain, so the win screen is not followed by a
			// health-triggered reload.
			HPspeed = 0f;
			speed = 0f;
			maxSpeed = 0f;
			move = 0f;
			AudioSource.PlayClipAtPoint (TMilk, transform.position);
		}
		if (other.tag == "Boch") {
			AudioSource.PlayClipAtPoint (TDie, transform.position);
			Destroy (gameObject, 0.1f);

		}
		if (other.tag == "Milk") {
			AudioSource.PlayClipAtPoint (TMilk, transform.position);
		}
		if (other.tag == "TDog") {
			AudioSource.PlayClipAtPoint (TDog, transform.position);
		}
		if (other.tag == "M") {
			AudioSource.PlayClipAtPoint (M, transform.position);
		}
		if (other.tag == "TSaw") {
			AudioSource.PlayClipAtPoint (TSaw, transform.position);
		}
	}
}
