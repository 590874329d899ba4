/*
 * Shows the static score, which resets to zero whenever this label wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {
	
	public static int score;
	Text text;
	void Awake () {
		text = GetComponent<Text>();
		score = 0;
	}
	
	void Update () {
		text.text = "Score: " + score;
	}
}
