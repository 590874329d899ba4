/*
 * Jump freezes game time by setting timeScale to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class Pause : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
	public void Jump () {
		Time.timeScale = 0;
	}
}
