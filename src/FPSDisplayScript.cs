/*
 * Shows a frame count for each window of roughly one second and survives scene loads through
 * DontDestroyOnLoad.
 */
using UnityEngine;

public class FPSDisplayScript : MonoBehaviour {
	
	float timeA;
	public int fps;
	public int lastFPS;
	public GUIStyle guiStyle;
	
	// Use this for initialization
	void Start (){
		timeA = Time.timeSinceLevelLoad;
		DontDestroyOnLoad(this);
	}
	
	
	void Update () { 

		if(Time.timeSinceLevelLoad - timeA <= 1){
			fps ++;
		}else{	
			// The +1 counts the frame that closed the window.
			lastFPS = fps+1;
			timeA = Time.timeSinceLevelLoad;
			fps = 0;
		}
	
	}
	
	void OnGUI()
	{
		//Display the fps
		GUI.Label(new Rect(100, Screen.height-130, 30, 30), ""+lastFPS, guiStyle);
	}
}
