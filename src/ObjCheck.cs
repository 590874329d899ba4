/*
 * Reloads the current scene 0.7 seconds of scaled time after obj is destroyed; while timeScale is
 * 0, the wait does not advance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class ObjCheck : MonoBehaviour {
		public GameObject obj;
	void Update () {
		if (!obj)
			StartCoroutine (ReloadAfterDelay ());
	}

	IEnumerator ReloadAfterDelay () {
		yield return new WaitForSeconds (0.7f);
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);

	}
}
