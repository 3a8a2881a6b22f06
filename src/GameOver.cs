using UnityEngine;

/// <summary>
/// Shows the static msgGuiText every frame. Closing restarts play by respawning enemies and moving
/// the player.
/// </summary>
public class GameOver : MonoBehaviour {
	public GUITexture closeGUITexture;
	public GUIText guiText;
	public static string msgGuiText;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		guiText.text=msgGuiText;
		if (GameData.hitGuiTexture(closeGUITexture)) {
			GameData.gameState=GameState.GAMEPLAY;			
			Messenger<bool>.Broadcast("showGameOver",false);
			Messenger.Broadcast("makeGangsters");
			Messenger.Broadcast("setPlayerPosition");
		}
	}
}
