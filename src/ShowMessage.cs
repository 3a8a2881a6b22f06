/*
 * Shows a message from the "showMsg" event in a box covering the middle half of the screen, for
 * showTime seconds. A new message restarts the timer, and the box hides itself on the first OnGUI
 * past that time.
 */
using UnityEngine;

public class ShowMessage : MonoBehaviour {
	
	public float showTime = 6f;
	public Rect rect;

	public string strMsg;
	public bool bShow;
	public float startTime;
	
	public GUIStyle guiSytle;
	
	void Awake() {
		rect.x = Screen.width * 0.25f;
		rect.y = Screen.height * 0.25f;
		rect.width = Screen.width * 0.5f;
		rect.height = Screen.height * 0.5f;

	
		Messenger<string>.AddListener("showMsg", showMsg);
	}
	
	void Update () {		
		
	}
	
	void OnGUI() {
		DoShowMsg();
	}
	
	public void showMsg(string msg) {
		strMsg = msg;
		bShow = true;
		startTime = Time.time;
	}
	
	public void DoShowMsg() {
		if( bShow ) {
			if( (Time.time - startTime) > showTime ) {
				bShow = false;
			}
			else {
				// An unstyled box is drawn first, and the styled text box is drawn over it.
				GUI.Box(rect, string.Empty);
				GUI.Box(rect, strMsg, guiSytle);
			}
		}
	}
}
