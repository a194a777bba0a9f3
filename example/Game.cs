// The engine's part: builds the objects of the scenes "start" and "Level01", runs frames,
// reports the physics engine's contacts, and plays one round as a player would.
using System;
using UnityEngine;

public static class Game {
	// Destroys the scene, builds the named one, then starts its scripts.
	public static void Load(string level) {
		GameObject.DestroyScene();
		if(level == "start") {
			StartMenu menu = new GameObject("StartMenu").AddComponent<StartMenu>();
			menu.guiStyle = new GUIStyle();
			menu.guiStyle2 = new GUIStyle();
		}
		else {
			Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
			camera.transform.position = new Vector3(18, -3, -10);
			camera.orthographicSize = 12.5f;
			GameObject endZone = new GameObject("EndZone");
			endZone.tag = "Endzone";
			endZone.AddComponent<Collider2D>();
			GameObject ground = new GameObject("Ground");
			ground.tag = "Ground";
			ground.AddComponent<EdgeCollider2D>();
			Ground slope = ground.AddComponent<Ground>();
			slope.lineRenderer = ground.AddComponent<LineRenderer>();
			slope.endZone = endZone.transform;
			GameFlow flow = new GameObject("GameFlow").AddComponent<GameFlow>();
			flow.guiStyle = new GUIStyle();
			flow.guiStyle2 = new GUIStyle();
			flow.guiStyle3 = new GUIStyle();
			flow.snowballs = new SnowBall[3];
			// Ball 1 is ready on the launch area; balls 2 and 3 wait for their turn.
			for(int i = 0; i < 3; i++) {
				GameObject ball = new GameObject("SnowBall" + (i + 1));
				ball.transform.position = new Vector3(3 - 1.5f * i, 0.5f);
				ball.AddComponent<Collider2D>().enabled = i == 0;
				Rigidbody2D body = ball.AddComponent<Rigidbody2D>();
				body.gravityScale = 0;
				body.isKinematic = i > 0;
				ball.AddComponent<LineRenderer>();
				SnowBall snowBall = flow.snowballs[i] = ball.AddComponent<SnowBall>();
				snowBall.idleVelocityThreshold = 0.1f;
				snowBall.gravityScale = 1;
				snowBall.shootSound = new AudioClip { name = "shoot" };
				snowBall.hitSound = new AudioClip { name = "hit" };
				snowBall.endSound = new AudioClip { name = "end" };
			}
		}
		Send("Start");
	}

	static void Send(string message) {
		foreach(GameObject g in GameObject.scene.ToArray()) {
			g.SendMessage(message);
		}
	}

	// One frame with these buttons held: Update and OnGUI for every script, then the level asked for is loaded.
	public static void Frame(params string[] held) {
		Input.Hold(held);
		Send("Update");
		Send("OnGUI");
		string level = Application.levelToLoad;
		Application.levelToLoad = null;
		if(level != null) {
			Load(level);
		}
	}

	// The physics engine reports a contact to both bodies.
	public static void Contact(string message, GameObject a, GameObject b) {
		a.SendMessage(message, new Collision2D { transform = b.transform });
		b.SendMessage(message, new Collision2D { transform = a.transform });
	}

	// The player presses on the ball and drags by (dx, dy) pixels; a frame with no button held releases.
	public static void Drag(GameObject ball, float dx, float dy) {
		Vector3 p = Camera.main.WorldToScreenPoint(ball.transform.position);
		Input.mousePosition = p;
		Frame("mouse0");
		Input.mousePosition = new Vector3(p.x + dx, p.y + dy);
		Frame("mouse0");
	}

	static void Main() {
		Console.WriteLine("-- title; space starts Level01, its release restarts it");
		Load("start");
		Frame();
		Frame("Jump");
		Frame();
		for(int i = 1; i <= 3; i++) {
			Console.WriteLine("-- ball " + i + " is shot, rolls and lands");
			GameObject ball = GameObject.Find("SnowBall" + i), ground = GameObject.Find("Ground");
			Drag(ball, -96, -48);
			Frame();
			Contact("OnCollisionEnter2D", ball, ground);
			for(int step = 0; step < 60 / i; step++) {
				Contact("OnCollisionStay2D", ball, ground);
			}
			ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
			if(i == 1) {
				ball.SendMessage("OnTriggerEnter2D", GameObject.Find("EndZone").GetComponent<Collider2D>());
			}
			else {
				Contact("OnCollisionEnter2D", ball, GameObject.Find("SnowBall" + (i - 1) + "END"));
			}
			Frame();
		}
		Console.WriteLine("-- restart; ball 1 falls off");
		Frame("Jump");
		Frame();
		GameObject first = GameObject.Find("SnowBall1");
		Drag(first, -96, 48);
		Frame();
		first.transform.position = new Vector3(20, -10);
		Frame();
		Console.WriteLine("-- Escape: title, then quit");
		Frame("Cancel");
		Frame("Cancel");
		Frame();
		Frame();
		Frame("Cancel");
	}
}
