/*
 * Creates a random 37-point ground line for the edge collider at Start and moves the end zone near
 * its right end. Every frame it copies the collider points into the line renderer, so the drawn
 * line matches the collision surface.
 */
using UnityEngine;

public class Ground : MonoBehaviour {
	EdgeCollider2D edgeCollider;
	public LineRenderer lineRenderer;
	public Transform endZone;

	// Use this for initialization
	void Start () {
		edgeCollider = collider2D as EdgeCollider2D;
		createGround ();
	}
	
	// Update is called once per frame
	void Update () {
		lineRenderer.SetVertexCount(edgeCollider.points.Length);
		for(int i = 0; i < edgeCollider.points.Length; i++) {
			Vector2 point = edgeCollider.points[i];
			// Collider points are local, so the transform position is added to each one; rotation
			// and scale are not applied.
			lineRenderer.SetPosition(i, new Vector3(point.x + transform.position.x, point.y + transform.position.y));
		}
	}

	void OnDrawGizmos() {
		if(edgeCollider == null) {
			edgeCollider = collider2D as EdgeCollider2D;
		}

		Gizmos.color = Color.blue;

		if(edgeCollider.points.Length > 1) {
			for(int i = 1; i < edgeCollider.points.Length; i++) {
				Vector2 pointA = edgeCollider.points[i-1];
				Vector2 pointB = edgeCollider.points[i];
				Gizmos.DrawLine(new Vector3(pointA.x + transform.position.x, pointA.y + transform.position.y),
				                new Vector3(pointB.x + transform.position.x, pointB.y + transform.position.y));
			}
		}
	}

	public void createGround()
	{
		Vector2[] points = new Vector2[37];
		for(int i = 0; i < points.Length; i++)
		{
			float prevY = 0;
			if(i > 0)
			{
				prevY = points[i-1].y;
			}
			// Each step changes the height by between -2 and +1, so the slope tends downward, with
			// a floor of -7.5.
			float newY = prevY + Random.Range (-2f, 1f);
			if(newY < -7.5f)
			{
				newY = -7.5f;
			}
			// Later checks override earlier ones: points 0–6 sit flat at 0, points 30–35 keep the
			// previous height, and point 36 rises by 1 to form a lip.
			if(i <= 6)
			{
				newY = 0;
			}
			if(i >= points.Length - 7)
			{
				newY = prevY;
			}
			if(i == points.Length - 1)
			{
				newY = prevY + 1;
			}
			points[i] = new Vector2(i, newY);
		}
		edgeCollider.points = points;
		// The end zone goes at point 33, 1.5 units above it; only x gets the transform offset.
		endZone.position = new Vector3(points[points.Length - 4].x + transform.position.x,
		                              points[points.Length - 4].y + 1.5f);
	}

}
