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

		// The transform's position times the screen size, plus pixelInset.
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition)
		{
			Rect r = GetScreenRect();
			return screenPosition.x >= r.x && screenPosition.x <= r.x + r.width
				&& screenPosition.y >= r.y && screenPosition.y <= r.y + r.height;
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
