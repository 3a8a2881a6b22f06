using UnityEngine;

public class About : MonoBehaviour {
	public GUITexture closeGUITexture;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Only handles input while the about screen is showing. Closing returns to the menu.
	if (GameData.gameState != GameState.GAMEABOUT) {
			return;
		}
		
		if (GameData.hitGuiTexture(closeGUITexture) || Input.GetKeyDown(KeyCode.Escape)) {
			GameData.gameState=GameState.GAMEMENU;
			Messenger.Broadcast("buttonClick");
			Messenger<bool>.Broadcast("showAbout",false);
		}
	}
}
