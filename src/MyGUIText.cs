using UnityEngine;

public class MyGUIText : MonoBehaviour {
	public GUIStyle guiStyle;
	public string text;
	public Vector2 pixelOffset;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnGUI() {
		// The box spans from pixelOffset to a full screen's size, so text starting inset runs past
		// the edge.
		GUI.Box(new Rect(pixelOffset.x,pixelOffset.y,Screen.width,Screen.height), text,guiStyle);
	}
}
