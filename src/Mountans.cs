/*
 * Each frame, places mount at minus this object's x times speedmount, with y and z at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mountans : MonoBehaviour {

	void Update () {
		mount.transform.position = new Vector3 (-transform.position.x* speedmount,0,0);
	}
	public GameObject mount;
	public float speedmount = 1f;
}
