// Stand-in for the joystick script of Unity's mobile assets, written for this project from its callers
// (src/Player.cs; the original is not available). It sits on the LeftJoystick GUITexture.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	// The finger's offset from the centre of the GUITexture's screen rect, -1..1 on each axis; zero
	// while no finger is on it.
	public Vector2 position;

	void Update()
	{
		position = new Vector2(0f, 0f);
		GUITexture gui = GetComponent<GUITexture>();
		if (gui == null) return;
		Rect rect = gui.GetScreenRect();
		float halfWidth = rect.width * 0.5f, halfHeight = rect.height * 0.5f;
		float centreX = rect.x + halfWidth;
		float centreY = rect.y + halfHeight;
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if (touch.phase != TouchPhase.Began && touch.phase != TouchPhase.Moved && touch.phase != TouchPhase.Stationary)
				continue;
			if (!gui.HitTest(touch.position))
				continue;
			position.x = halfWidth > 0f ? Mathf.Clamp((touch.position.x - centreX) / halfWidth, -1f, 1f) : 0f;
			position.y = halfHeight > 0f ? Mathf.Clamp((touch.position.y - centreY) / halfHeight, -1f, 1f) : 0f;
			return;
		}
	}
}
