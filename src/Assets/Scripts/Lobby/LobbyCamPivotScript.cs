using UnityEngine;
using System.Collections;

public class LobbyCamPivotScript : MonoBehaviour {

	// Counts the player's country choices: a newer choice stops the camera's move to an older one.
	public int clickCount = 0;

	float autoMoveSpeed = 3f;

	// The pivot sits at the earth's centre; turning it to look at a point brings that point before the earth camera.
	public void StartAutoMove (Vector3 targetPosition) {
		StartCoroutine (AutoMove (targetPosition, clickCount));
	}

	IEnumerator AutoMove (Vector3 targetPosition, int myClick) {
		Vector3 goal = targetPosition - transform.position;
		float angle = Vector3.Angle (transform.forward, goal);
		while (myClick == clickCount && angle > 0.1f) {
			Vector3 axis = Vector3.Cross (transform.forward, goal);
			if (axis == Vector3.zero) {
				axis = transform.rotation * Vector3.up;
			}
			float step = Mathf.Clamp (angle * autoMoveSpeed * Time.deltaTime, 0.1f, angle);
			transform.rotation = Quaternion.LookRotation (Quaternion.AngleAxis (step, axis) * transform.forward, Vector3.up);
			angle = Vector3.Angle (transform.forward, goal);
			yield return null;
		}
	}
}
