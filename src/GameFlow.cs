/*
 * Runs one round of stacking the balls listed in snowballs: it counts strokes, hands control from
 * one ball to the next, scores the finished stack and draws the on-screen text. Balls reach it
 * through the static instance and call nextBall, finalBall and setGameOver. OnGUI reads the
 * resulting flags every frame. Jump reloads Level01, and Cancel loads the start scene.
 */
using UnityEngine;

public class GameFlow : MonoBehaviour {
	public GUIStyle guiStyle;
	public GUIStyle guiStyle2;
	public GUIStyle guiStyle3;
	public int currentSnowBall;
	public SnowBall[] snowballs;
	public Transform endZone;
	public int strokes;
	int points;
	bool gameOver;
	bool gameWon;

	private static GameFlow _instance;
	public static GameFlow instance
	{
		get {
			// The instance is looked up on first access and then cached; it stays null if no
			// GameFlow exists in the scene.
			if(_instance == null) {
				_instance = FindObjectOfType<GameFlow>();
			}
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {
		endZone = GameObject.Find("EndZone").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Font sizes follow the screen width, so a screen 1200 pixels wide gives sizes of 80, 60
		// and 48.
		guiStyle.fontSize = Screen.width/15;
		guiStyle2.fontSize = Screen.width/20;
		guiStyle3.fontSize = Screen.width/25;

		if(Input.GetButtonUp("Jump")) {
			gameOver = false;
			gameWon = false;
			strokes = 0;
			points = 0;
			Application.LoadLevel("Level01");
		}

		if(gameOver || gameWon) {
			if(Application.platform == RuntimePlatform.Android && Input.GetMouseButton(0)) {
				Application.LoadLevel("Level01");
			}
		}

		if(Input.GetButtonUp("Cancel")) {
			Application.LoadLevel("start");
		}
	}

	void OnGUI() {
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Strokes  " + strokes, guiStyle3);

		if(gameOver) {
			GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Oops...", guiStyle);
			GUI.Label(new Rect(0, guiStyle.fontSize, Screen.width, Screen.height), "Press space to restart", guiStyle2);
		}
		if(gameWon) {
			GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "You did it!", guiStyle);
			GUI.Label(new Rect(0, guiStyle.fontSize, Screen.width, Screen.height), "Your snowman is worth " + points + " points", guiStyle2);
		}
	}

	public void nextBall() {
		// Stopping at the last index keeps currentSnowBall inside the array. Turning on the next
		// ball's collider and clearing isKinematic hands physics and aiming over to that ball.
		if(currentSnowBall < snowballs.Length - 1) {
			currentSnowBall++;
			snowballs[currentSnowBall].collider2D.enabled = true;
			snowballs[currentSnowBall].rigidbody2D.isKinematic = false;
		}
	}

	int calculatePoints() {
		float p = 0;
		
		// Each ball is compared with the one before it, and its height deficit in percent is
		// added. For scales 2, 1.5 and 1 the terms are 25 and 33.3, which round to 58; 4 strokes
		// then leave 54 points.
		for(int i = snowballs.Length - 1; i > 0; i-- ) {
			float procentage = snowballs[i].transform.localScale.y / snowballs[i-1].transform.localScale.y * 100;
			Debug.Log("P: " + procentage);
			p += 100 - procentage; 
		}
		return Mathf.RoundToInt(p) - strokes;
	}

	public void finalBall() {
		points = calculatePoints();
		gameWon = true;
	}

	public void setGameOver() {
		gameOver = true;
	}

}
