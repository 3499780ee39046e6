/*
 * Finds the game state once, then rewrites the label every late update as "local - visiting".
 */
using UnityEngine;

public class ScoreHUD : MonoBehaviour {
	InGameState_Script inGame;
	// Use this for initialization
	void Start () {
		inGame = FindObjectOfType(typeof(InGameState_Script)) as InGameState_Script;
	}

	void LateUpdate () {
		gameObject.GetComponent<UILabel>().text = inGame.score_local + " - " + inGame.score_visiting;
	}
}
