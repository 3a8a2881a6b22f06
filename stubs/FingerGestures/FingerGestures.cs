// Stand-in for the FingerGestures package's scene component, written for this project from its callers
// (src/FingerEvent.cs; the package is not available): it turns a finger moving on the touch screen into
// the static move events.
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public delegate void FingerMoveEventHandler(int fingerIndex, Vector2 fingerPos);

	// The first frame a finger moves, with the position it went down at.
	public static event FingerMoveEventHandler OnFingerMoveBegin;
	// Each frame a finger moved, with its position.
	public static event FingerMoveEventHandler OnFingerMove;
	// When a finger that moved is lifted, with its last position.
	public static event FingerMoveEventHandler OnFingerMoveEnd;

	class Finger
	{
		public Vector2 start;
		public bool moved;
	}

	// The fingers down, by finger id.
	readonly Dictionary<int, Finger> fingers = new Dictionary<int, Finger>();

	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			Finger finger;
			if (touch.phase == TouchPhase.Began || !fingers.TryGetValue(touch.fingerId, out finger)) {
				finger = new Finger { start = touch.position };
				fingers[touch.fingerId] = finger;
			}
			switch (touch.phase) {
			case TouchPhase.Moved:
				if (!finger.moved) {
					finger.moved = true;
					if (OnFingerMoveBegin != null) OnFingerMoveBegin(touch.fingerId, finger.start);
				}
				if (OnFingerMove != null) OnFingerMove(touch.fingerId, touch.position);
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				fingers.Remove(touch.fingerId);
				if (finger.moved && OnFingerMoveEnd != null) OnFingerMoveEnd(touch.fingerId, touch.position);
				break;
			}
		}
	}
}
