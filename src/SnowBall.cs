/*
 * Gives one ball slingshot controls: pressing while it is still and non-kinematic starts the aim,
 * dragging sets the force, and releasing launches it. Rolling against surfaces makes the ball
 * grow. Renamed balls form a chain: SnowBall1 settles in the end zone, SnowBall2 lands on
 * SnowBall1END, and SnowBall3 lands on SnowBall2END. At each step the ball tells GameFlow to
 * advance or to finish. A ball that drops below y -9 ends the game.
 */
using UnityEngine;

public class SnowBall : MonoBehaviour {

	public float idleVelocityThreshold;
	public float gravityScale;
	public AudioClip shootSound;
	public AudioClip hitSound;
	public AudioClip endSound;

	// Dragstuff
	LineRenderer lineRenderer;
	Vector2 dragVector;
	Vector2 forceVector;
	public float dragClamp = 5f;
	bool shouldShoot;
	Vector2 clickPoint;

	// Use this for initialization
	void Start () {
		lineRenderer = GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// A press anywhere on screen starts aiming; it does not have to be on the ball. The press
		// point is stored in world space.
		if(Input.GetMouseButtonDown(0) && !isMoving() && !rigidbody2D.isKinematic) {
			shouldShoot = true;
			Vector3 t = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			clickPoint = new Vector2(t.x, t.y);
		}
		
		if(Input.GetMouseButtonUp(0) && shouldShoot) {
			rigidbody2D.gravityScale = gravityScale;
			// The impulse applied here is the force computed by the drag block on earlier frames,
			// and each release counts as one stroke.
			rigidbody2D.AddForce(forceVector, ForceMode2D.Impulse);
			shouldShoot = false;
			GameFlow.instance.strokes++;
			AudioSource.PlayClipAtPoint(shootSound, transform.position, 0.5f);
		}

		// Gameover bottom
		if(transform.position.y < -9) {
			GameFlow.instance.setGameOver();
		}

		// Dragstuff
		if(shouldShoot) {
			lineRenderer.SetVertexCount(2);
			Vector3 dr = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			dragVector = new Vector2(dr.x, dr.y);
			// The force points from the pointer back to the press point, so dragging left launches
			// the ball right. A drag of 8 units with dragClamp 5 gives an impulse of 5. The aim
			// line is drawn from the press point toward the pointer.
			forceVector = clickPoint - dragVector;
			forceVector = Vector2.ClampMagnitude(forceVector, dragClamp);
			lineRenderer.SetPosition(0,clickPoint);
			Vector2 p = -forceVector;
			lineRenderer.SetPosition(1, new Vector3(p.x + clickPoint.x, p.y + clickPoint.y, 0));
		}
		else {
			lineRenderer.SetVertexCount(0);
		}
	}

	void OnGUI() {
	}

	void OnTriggerEnter2D(Collider2D coll) {
		// Only the first ball reacts to the end zone. Its bottom is placed 1.5 below the end zone,
		// which is the ground height there. Renaming it blocks a second trigger and marks it as
		// the base.
		if(coll.transform.tag == "Endzone" && name == "SnowBall1") {
			rigidbody2D.isKinematic = true;
			transform.position = new Vector3(GameFlow.instance.endZone.position.x, GameFlow.instance.endZone.position.y - 1.5f + transform.localScale.y/2);
			GameFlow.instance.nextBall();
			name += "END";
			AudioSource.PlayClipAtPoint(endSound, transform.position);
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if(name == "SnowBall2" && coll.transform.name == "SnowBall1END") {
			// The ball is snapped on top of the one below it. With the lower ball at y 2 with
			// scale 1 and this ball at scale 0.8, the new y is 2 + 0.5 + 0.4 = 2.9.
			transform.position = new Vector3(GameFlow.instance.endZone.position.x, coll.transform.position.y + coll.transform.localScale.y/2 + transform.localScale.y/2);
			GameFlow.instance.nextBall();
			rigidbody2D.isKinematic = true;
			name += "END";
			AudioSource.PlayClipAtPoint(endSound, transform.position);
		}
		else if(name == "SnowBall3" && coll.transform.name == "SnowBall2END") {
			transform.position = new Vector3(GameFlow.instance.endZone.position.x, coll.transform.position.y + coll.transform.localScale.y/2 + transform.localScale.y/2);
			GameFlow.instance.finalBall();
			rigidbody2D.isKinematic = true;
			name += "END";
			AudioSource.PlayClipAtPoint(endSound, transform.position);
		}
		else if(coll.transform.tag == "Ground") {
			AudioSource.PlayClipAtPoint(hitSound, transform.position, 0.25f );
		}
	}

	void OnCollisionStay2D(Collision2D coll) {
		if(isMoving()) {
			// Growth happens on every contact frame while the ball moves: at speed 8.5 the scale
			// is multiplied by 1.01.
			transform.localScale = transform.localScale * (1 + rigidbody2D.velocity.magnitude/850);
		}
	}

	void OnMouseDown() {
	}

	void OnMouseUp() {
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawLine(transform.position, new Vector3(transform.position.x + rigidbody2D.velocity.x,transform.position.y + rigidbody2D.velocity.y, 0));
	}

	bool isMoving() {
		// The same threshold decides whether a new aim can start.
		if(rigidbody2D.velocity.magnitude > idleVelocityThreshold) {
			return true;
		}
		return false;
	}
}
