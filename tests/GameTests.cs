using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each job through the example's scenes; one class, so that the tests never run in parallel.
public class GameTests {
	StringWriter output = new StringWriter();

	public GameTests() {
		Console.SetOut(output);
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.isPlaying = true;
		// Hold is called twice so that both the held and the previous set are empty; after one
		// call the previous set would still hold the last test's buttons and could fire a release
		// on the first frame.
		Input.Hold();
		Input.Hold();
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	static Rigidbody2D Body(string name) { return Find(name).GetComponent<Rigidbody2D>(); }

	// What was printed since the last call.
	string Shown() {
		string shown = output.ToString();
		// Clearing the buffer lets the next call see only new lines.
		output.GetStringBuilder().Clear();
		return shown;
	}

	[Fact]
	public void TitleShowsItsLinesAndStartsOrQuits() {
		Game.Load("start");
		Game.Frame();
		string shown = Shown();
		Assert.Contains("\"Snowman Stacker\" size 120", shown);
		Assert.Contains("\"Press space\" size 40 at 0, 120", shown);
		Assert.Contains("\"by drabefen      alrovia.dk\" size 40 at 0, 240", shown);
		Game.Frame("Jump");
		Assert.NotNull(Find("GameFlow"));
		// On Android the title doesn't show "Press space", and a tap loads the level only on the
		// frame it is released.
		Application.platform = RuntimePlatform.Android;
		Game.Load("start");
		Shown();
		Game.Frame("mouse0");
		Assert.DoesNotContain("Press space", Shown());
		Assert.Null(Find("GameFlow"));
		Game.Frame();
		Assert.NotNull(Find("GameFlow"));
		Game.Load("start");
		Game.Frame("Cancel");
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void GroundIsARandomSlopeWithLaunchAreaGoalAndLip() {
		Game.Load("Level01");
		GameObject ground = Find("Ground");
		// The line's points are checked to equal the collider's points shifted by this position.
		ground.transform.position = new Vector3(2, 1);
		Game.Frame();
		Vector2[] p = ground.GetComponent<EdgeCollider2D>().points;
		Vector3[] line = ground.GetComponent<LineRenderer>().positions;
		for(int i = 0; i < 37; i++) {
			// Points 0 to 6 are a flat launch area at height 0, and no point lies below -7.5.
			Assert.True(p[i].x == i && p[i].y >= -7.5f && (i > 6 || p[i].y == 0));
			// From point 7 to 29, each step drops at most 2 or rises at most 1, except where the
			// floor of -7.5 is reached.
			Assert.True(i < 7 || i > 29 || p[i].y == -7.5f || p[i].y - p[i - 1].y >= -2 && p[i].y - p[i - 1].y <= 1);
			// Points 30 to 35 stay level with point 29, and point 36 is checked just after the
			// loop.
			Assert.True(i < 30 || i == 36 || p[i].y == p[29].y);
			Assert.Equal(new Vector3(p[i].x + 2, p[i].y + 1), line[i]);
		}
		Assert.Equal(p[35].y + 1, p[36].y);
		Assert.Equal(new Vector3(33, p[33].y + 1.5f), Find("EndZone").transform.position);
	}

	[Fact]
	public void DragAndReleaseShootsOnlyTheActiveBallAtRest() {
		Game.Load("Level01");
		GameObject ball = Find("SnowBall1");
		Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
		// A pixel is 1/32 world unit: the cursor moves by (-3, 1.5).
		Game.Drag(ball, -96, 48);
		Assert.Equal(new Vector3(0, 2), ball.GetComponent<LineRenderer>().positions[1]);
		Game.Frame();
		// The velocity is the ball minus the cursor: (3 - 0, 0.5 - 2) = (3, -1.5).
		Assert.Equal(new Vector2(3, -1.5f), body.velocity);
		Assert.Equal(1, body.gravityScale);
		Assert.Contains("sound shoot at (3.00, 0.50, 0.00) volume 0.5", Shown());
		// A moving ball and a waiting ball both ignore drags, so the velocities and the stroke
		// count stay unchanged.
		Game.Drag(ball, -1000, 0);
		Game.Frame();
		Game.Drag(Find("SnowBall2"), -1000, 0);
		Game.Frame();
		Assert.Equal(new Vector2(3, -1.5f), body.velocity);
		Assert.Equal(new Vector2(0, 0), Body("SnowBall2").velocity);
		Assert.Contains("\"Strokes  1\" size 48", Shown());
		body.velocity = new Vector2(0, 0);
		Game.Drag(ball, -1000, 0);
		Game.Frame();
		// A 1000-pixel drag is 31.25 units, but the shot comes out at speed 5.
		Assert.Equal(5, body.velocity.x, 4);
	}

	[Fact]
	public void ARollingBallGrowsWithSpeedAndSoundsOnTheGround() {
		Game.Load("Level01");
		GameObject ball = Find("SnowBall1"), ground = Find("Ground");
		Game.Contact("OnCollisionStay2D", ball, ground);
		Assert.Equal(1, ball.transform.localScale.y);
		Body("SnowBall1").velocity = new Vector2(8.5f, 0);
		Game.Contact("OnCollisionStay2D", ball, ground);
		Assert.Equal(1.01f, ball.transform.localScale.y, 5);
		// Stay contacts play nothing; only Enter plays the hit sound.
		Assert.Equal("", Shown());
		Game.Contact("OnCollisionEnter2D", ball, ground);
		Assert.Contains("sound hit at (3.00, 0.50, 0.00) volume 0.25", Shown());
	}

	[Fact]
	public void BallsStackInTheGoalBottomFirstAndTheSnowmanIsScored() {
		Game.Load("Level01");
		GameObject[] balls = { Find("SnowBall1"), Find("SnowBall2"), Find("SnowBall3") };
		for(int i = 0; i < 3; i++) {
			balls[i].transform.localScale = new Vector3(3 - i, 3 - i, 1);
		}
		// Before ball 1 reaches the goal, a touch from ball 2 leaves it as it was.
		Game.Contact("OnCollisionEnter2D", balls[1], balls[0]);
		Assert.Equal("SnowBall2", balls[1].name);
		balls[0].SendMessage("OnTriggerEnter2D", Find("EndZone").GetComponent<Collider2D>());
		Vector3 goal = Find("EndZone").transform.position;
		Assert.Equal(goal, balls[0].transform.position);
		Assert.True(balls[1].GetComponent<Collider2D>().enabled && !Body("SnowBall2").isKinematic);
		Game.Contact("OnCollisionEnter2D", balls[1], balls[0]);
		// With scales 3, 2 and 1, the heights 2.5 and 4 equal 1.5 + 1 and 2.5 + 1 + 0.5.
		Assert.Equal(new Vector3(goal.x, goal.y + 2.5f), balls[1].transform.position);
		Assert.False(Body("SnowBall3").isKinematic);
		// With two strokes the snowman is expected to be worth 81 points.
		GameFlow.instance.strokes = 2;
		Game.Contact("OnCollisionEnter2D", balls[2], balls[1]);
		Assert.Equal(new Vector3(goal.x, goal.y + 4), balls[2].transform.position);
		Game.Frame();
		string shown = Shown();
		Assert.Contains("\"You did it!\" size 80 at 0, 0", shown);
		Assert.Contains("\"Your snowman is worth 81 points\" size 60 at 0, 80", shown);
	}

	[Fact]
	public void ABallBelowTheSlopeEndsTheRound() {
		Game.Load("Level01");
		Find("SnowBall3").transform.position = new Vector3(10, -8.9f);
		Game.Frame();
		Assert.DoesNotContain("Oops", Shown());
		// The round ends for a ball between -8.9 and -9.1 in height.
		Find("SnowBall3").transform.position = new Vector3(10, -9.1f);
		Game.Frame();
		string shown = Shown();
		Assert.Contains("\"Oops...\" size 80 at 0, 0", shown);
		Assert.Contains("\"Press space to restart\" size 60 at 0, 80", shown);
	}

	[Fact]
	public void SpaceRestartsEscapeGoesBackAndAndroidTapsRestartOnlyAfterTheRound() {
		Game.Load("Level01");
		GameFlow flow = GameFlow.instance;
		flow.strokes = 3;
		// Pressing space keeps the same flow; the restart comes on release and resets strokes to
		// 0.
		Game.Frame("Jump");
		Assert.Same(flow, GameFlow.instance);
		Game.Frame();
		Assert.Equal(0, GameFlow.instance.strokes);
		Application.platform = RuntimePlatform.Android;
		flow = GameFlow.instance;
		// On Android a tap mid-round doesn't restart; once ball 1 is dropped below the slope, the
		// held button does.
		Game.Frame("mouse0");
		Assert.Same(flow, GameFlow.instance);
		Find("SnowBall1").transform.position = new Vector3(0, -10);
		Game.Frame("mouse0");
		Game.Frame("mouse0");
		Assert.NotSame(flow, GameFlow.instance);
		// Escape pressed and then released in the level ends on the title with the game still
		// running.
		Game.Frame("Cancel");
		Game.Frame("Cancel");
		Game.Frame();
		Assert.True(Application.isPlaying && Find("StartMenu") != null);
	}

	[Fact]
	public void GizmosDrawTheSlopeInBlueAndTheVelocityInRed() {
		Game.Load("Level01");
		Find("Ground").SendMessage("OnDrawGizmos");
		string[] lines = Shown().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
		// Thirty-seven slope points give 36 blue segments.
		Assert.Equal(36, lines.Length);
		Assert.All(lines, line => Assert.StartsWith("gizmo RGBA(0, 0, 1, 1) (", line));
		Body("SnowBall1").velocity = new Vector2(2, 1);
		Find("SnowBall1").SendMessage("OnDrawGizmos");
		// The red line runs from the ball's position to that position plus its velocity: (3, 0.5)
		// + (2, 1) = (5, 1.5).
		Assert.Contains("gizmo RGBA(1, 0, 0, 1) (3.00, 0.50, 0.00) to (5.00, 1.50, 0.00)", Shown());
	}
}
