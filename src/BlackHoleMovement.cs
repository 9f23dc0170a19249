/*
 * Glides the object along the line between start and end at a fixed speed per second, driven by
 * flags that MoveToStart and MoveToEnd set and Update clears on arrival. The Reset methods jump
 * straight to an endpoint. Disable and Enable hide or show every child renderer without stopping
 * any movement.
 */
using UnityEngine;

public class BlackHoleMovement : MonoBehaviour {

	public Vector3 start;
	public Vector3 end;

	public float speed;

	private bool moveEnd;

	private bool moveStart;

	public bool isAtEnd;
	
	// Update is called once per frame
	void Update () {
		if (moveStart) {
			Vector3 diff = start - end;
			Vector3 dir = diff.normalized;
			transform.position += dir * speed * Time.deltaTime;
			// Is outside of range right now
			if ((transform.position - end).sqrMagnitude > diff.sqrMagnitude) {
				transform.position = start;
				moveStart = false;
			}
		}
		if (moveEnd) {
			Vector3 diff = end - start;
			Vector3 dir = diff.normalized;
			transform.position += dir * speed * Time.deltaTime;
			// Is outside of range right now
			if ((transform.position - start).sqrMagnitude > diff.sqrMagnitude) {
				transform.position = end;
				moveEnd = false;
				isAtEnd = true;
			}
		}
	}

	public void MoveToStart() {
		moveStart = true;
		moveEnd = false;
		isAtEnd = false;
	}

	public void MoveToEnd() {
		// A move to end is refused while StateScript.playing is true, but MoveToStart is always
		// accepted.
		if(!StateScript.playing){
			moveEnd = true;
			moveStart = false;
		}
	}

	public void ResetToStart() {
		transform.position = start;
	}

	public void ResetToEnd() {
		transform.position = end;
	}

  public void Disable() {
    foreach(Renderer r in transform.GetComponentsInChildren<Renderer>()){
      r.enabled = false;
    }
  }

  public void Enable() {
    foreach(Renderer r in transform.GetComponentsInChildren<Renderer>()){
      r.enabled = true;
    }
  }
}
