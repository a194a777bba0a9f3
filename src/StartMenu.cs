/*
 * Title screen: it scales its fonts to the screen width, starts Level01 on Jump or an Android tap
 * release, and quits on Cancel.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour {

	public GUIStyle guiStyle;
	public GUIStyle guiStyle2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		guiStyle.fontSize = Screen.width/10;
		guiStyle2.fontSize = Screen.width/30;

		// Android reacts to a tap release instead of Jump, and OnGUI hides the "Press space" hint
		// there.
		if(Application.platform == RuntimePlatform.Android && Input.GetMouseButtonUp(0)) {
			Application.LoadLevel("Level01");
		}

		if(Input.GetButton("Jump")) {
			Application.LoadLevel("Level01");
		}
		
		if(Input.GetButton("Cancel")) {
			Application.Quit();
		}
	}

	void OnGUI() {
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Snowman Stacker", guiStyle);

		if(Application.platform != RuntimePlatform.Android) {
			GUI.Label(new Rect(0, guiStyle.fontSize, Screen.width, Screen.height), "Press space", guiStyle2);
		}

		// The labels are stacked at multiples of the title's font size.
		GUI.Label(new Rect(0, guiStyle.fontSize*2, Screen.width, Screen.height), "by drabefen      alrovia.dk", guiStyle2);
	}
}
