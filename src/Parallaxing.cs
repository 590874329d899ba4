/*
 * Shifts each background by the camera's horizontal movement since the last frame, times a
 * per-layer factor, easing toward that target.
 */
using UnityEngine;
using UnityEngine.UI;

public class Parallaxing : MonoBehaviour {

	public Transform[] backgrounds; 
	private float[] parallaxScales; 
	public float smoothing = 1f; 
	private Transform cam; 
	private Vector3 previousCamPos; 




	void Awake () {
		cam = Camera.main.transform;
	}


	void Start () {

		previousCamPos = cam.position;

		parallaxScales = new float[backgrounds.Length];
		for (int i = 0; i < backgrounds.Length; i++) {
		
			// The factor is the negated depth: at z = 10 it is -10, so a camera step of +1 gives a
			// target 10 units forward.
			parallaxScales [i] = backgrounds [i].position.z * -1;
		}

	}


	void Update () {
	
		for (int i = 0; i < backgrounds.Length; i++) {
	
			float parallax = (previousCamPos.x - cam.position.x) * parallaxScales [i];
			float backgroundTargetPosX = backgrounds [i].position.x + parallax;
			Vector3 backgroundTargetPos = new Vector3 (backgroundTargetPosX, backgrounds [i].position.y, backgrounds [i].position.z);
			// Lerping by smoothing times frame time covers only part of the distance, so layers
			// trail their targets.
			backgrounds [i].position = Vector3.Lerp (backgrounds [i].position, backgroundTargetPos, smoothing * Time.deltaTime);
		}

		previousCamPos = cam.position;

	}

}
