// Part of the plain stand-in of the Unity engine, written for this project: GUI textures and texts,
// fonts, and the immediate-mode GUI whose boxes and labels the host reads back to print the screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Font : Object { }

	public class GUIStyle { }

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Rect pixelInset;
		public Color color = Color.gray;
		public Texture texture;

		// The screen rect is the transform's position times the screen size, plus pixelInset.
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			float x = p.x * Screen.width + pixelInset.x, y = p.y * Screen.height + pixelInset.y;
			return screenPosition.x >= x && screenPosition.x <= x + pixelInset.width
				&& screenPosition.y >= y && screenPosition.y <= y + pixelInset.height;
		}
	}

	public class GUIText : GUIElement
	{
		public string text;
		public Font font;
		public int fontSize;
		public Vector2 pixelOffset;
	}

	public static class GUI
	{
		public static void Box(Rect position, string text) { Engine.draws.Add(new KeyValuePair<Rect, string>(position, text)); }
		public static void Box(Rect position, string text, GUIStyle style) { Box(position, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Box(position, text); }
	}
}
