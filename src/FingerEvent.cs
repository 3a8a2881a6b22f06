/*
 * Turns one-finger drags into view rotation of Game.playerController during play. Horizontal
 * movement adds yaw, and vertical movement accumulates pitch in xRotateValue. A drag that starts
 * in the left 40% of the screen is ignored until its MoveEnd, which also clears roll and
 * re-enables turning.
 */
using UnityEngine;

public class FingerEvent : MonoBehaviour {
	Vector2 beginFingerPos;
	int beginFingerIndex;
	Quaternion lowerBodyDeltaRotation;
	Quaternion lowerBodyDeltaRotation2;
	Vector3 rotateVec3;
	float xRotateValue;
	bool bFingerMoveEnable=true;
	public float xS;
	// Use this for initialization
	void Start () {
		// Rescales pixel deltas to an 800-wide reference, so the same relative swipe turns the
		// same amount on any screen width.
		xS=800f/Screen.width;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void FingerMoveEnable() {
		bFingerMoveEnable=true;
	}
	
	public void FingerMoveDisable() {
		bFingerMoveEnable=false;
	}
	
	void OnEnable()
	{
		Debug.Log("Registering finger gesture events from C# script");
				
		FingerGestures.OnFingerMoveBegin += FingerGestures_OnFingerMoveBegin;
		FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
		FingerGestures.OnFingerMoveEnd += FingerGestures_OnFingerMoveEnd;
	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerMoveBegin -= FingerGestures_OnFingerMoveBegin;
		FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
		FingerGestures.OnFingerMoveEnd -= FingerGestures_OnFingerMoveEnd;
	}
	
	void FingerGestures_OnFingerMoveBegin(int fingerIndex, Vector2 fingerPos)
	{
		beginFingerIndex = fingerIndex;
		beginFingerPos = fingerPos;
		if (fingerPos.x < Screen.width*0.4f) {
			bFingerMoveEnable=false;
		}
	}
	
	void FingerGestures_OnFingerMove(int fingerIndex, Vector2 fingerPos)
	{
		if (Game.playerController==null || GameData.gameState != GameState.GAMEPLAY) {
			return;
		}
		
		if (beginFingerIndex==fingerIndex && bFingerMoveEnable){
			Transform t = Game.playerController;
			// For example, sensitivity 0.5, a 20-pixel move and xS 0.5 give 5 degrees. This is
			// applied on top of the current rotation, and only the resulting yaw is kept.
			lowerBodyDeltaRotation = Quaternion.Euler(0f, GameData.sensitivityValue*(fingerPos.x-beginFingerPos.x)*xS, 0f);
			lowerBodyDeltaRotation2 = lowerBodyDeltaRotation*t.rotation;
			rotateVec3=t.eulerAngles;
			rotateVec3.y=lowerBodyDeltaRotation2.eulerAngles.y;
			
			if (fingerPos.y-beginFingerPos.y>0) {
				// The limit is checked before adding, so pitch can pass it by one step: -65 plus
				// -10 ends at -75.
				if (xRotateValue > -70)
				{
					xRotateValue += -GameData.sensitivityValue*(fingerPos.y-beginFingerPos.y)*xS;
				}
				
			} else {
				if (xRotateValue<70) {
					xRotateValue += -GameData.sensitivityValue*(fingerPos.y-beginFingerPos.y)*xS;
				}
			}
			
			rotateVec3.x=xRotateValue;
			rotateVec3.z=0;
			t.eulerAngles=rotateVec3;
			
		}
		// Deltas are measured per event, not from the drag start, because the position is stored
		// after every move.
		beginFingerPos = fingerPos;
	}
	
	void FingerGestures_OnFingerMoveEnd(int fingerIndex, Vector2 fingerPos)
	{
		if (Game.playerController==null) {
			return;
		}
		
		Transform t = Game.playerController;
		rotateVec3=t.eulerAngles;
		rotateVec3.z=0;
		t.eulerAngles=rotateVec3;
		bFingerMoveEnable=true;
	}
}
