/*
 * Handles the main menu while the state is GAMEMENU. Each frame it syncs the two sound icons to
 * GameData.isSound, then tests taps in a fixed order where the first hit wins. Each choice sets
 * the next gameState and broadcasts show or hide events for the panels. Escape is tested last, so
 * a tap in the same frame takes precedence.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	public GUITexture playGUITextureBg;
	public GUITexture playGUITexture;
	public GUITexture weaponsGUITextureBg;
	public GUITexture weaponsGUITexture;
	public GUITexture aboutGUITextureBg;
	public GUITexture aboutGUITexture;
	public GUITexture settingGUITextureBg;
	public GUITexture settingGUITexture;
	public GUITexture exitGUITextureBg;
	public GUITexture exitGUITexture;
	
	public GUITexture soundTexture;
	public GUITexture soundCloseTexture;
	public GUITexture shopTexture;
	public GUITexture rateTexture;
	// Use this for initialization
	void Start () {
		
	}
	
	void hideGameDesc(){
		GameData.bShowGameDesc=false;
		Messenger<bool>.Broadcast("showGameDesc",false);
	}
	// Update is called once per frame
	void Update () {
		
		
		if (GameData.gameState == GameState.GAMEMENU) {
			if (GameData.isSound) {
				soundTexture.gameObject.SetActiveRecursively(true);
				soundCloseTexture.gameObject.SetActiveRecursively(false);
			} else {
				soundTexture.gameObject.SetActiveRecursively(false);
				soundCloseTexture.gameObject.SetActiveRecursively(true);
			}
			
			if (GameData.hitGuiTextureBg(playGUITextureBg,playGUITexture)) {
				// The description shows on play only while bShowGameDesc is set. hideGameDesc
				// clears the flag 15 seconds later, so later plays skip the description unless
				// something sets the flag again.
				if (GameData.bShowGameDesc){
					Messenger<bool>.Broadcast("showGameDesc",true);
					Invoke("hideGameDesc",15);
				}
				
				// The sound icons are resynced only in the menu state, so they are hidden here
				// before leaving it.
				soundTexture.gameObject.SetActiveRecursively(false);
				soundCloseTexture.gameObject.SetActiveRecursively(false);
				GameData.gameState = GameState.GAMEPLAY;
				Messenger.Broadcast("buttonClick");
				Messenger<bool>.Broadcast("showMenu",false);
				Messenger<bool>.Broadcast("showMainGame",true);
				Messenger.Broadcast("startGame");
			}else if (GameData.hitGuiTextureBg(weaponsGUITextureBg,weaponsGUITexture))
			{
				// Records the menu as the state SwitchWeapons returns to.
				SwitchWeapons.preGameState=GameState.GAMEMENU;
				GameData.gameState = GameState.GAMESWITCHWEAPONS;
				Messenger.Broadcast("buttonClick");
				Messenger<bool>.Broadcast("showSwitchWeaponsObject",true);
				
			}else if(GameData.hitGuiTextureBg(aboutGUITextureBg,aboutGUITexture))
			{
				GameData.gameState = GameState.GAMEABOUT;
				Messenger.Broadcast("buttonClick");
				Messenger<bool>.Broadcast("showAbout",true);
			}
			else if(GameData.hitGuiTextureBg(settingGUITextureBg,settingGUITexture))
			{
				GameData.gameState = GameState.GAMESETTING;
				Messenger.Broadcast("buttonClick");
				Messenger<bool>.Broadcast("showPlayProperty",true);
			}
			else if (GameData.hitGuiTexture(soundTexture)) {
				Messenger.Broadcast("buttonClick");
				// The icons are swapped here as well, so they change in this frame rather than
				// waiting for the next sync.
				soundTexture.gameObject.SetActiveRecursively(false);
				soundCloseTexture.gameObject.SetActiveRecursively(true);
				GameData.isSound=false;
			} else if(GameData.hitGuiTexture(soundCloseTexture)) {
				soundTexture.gameObject.SetActiveRecursively(true);
				soundCloseTexture.gameObject.SetActiveRecursively(false);
				GameData.isSound=true;
				Messenger.Broadcast("buttonClick");
			}
			else if(GameData.hitGuiTexture(shopTexture)) {
				GameData.gameState=GameState.GAMESHOP;
				// Makes the shop return to the menu when it closes.
				Shop.preGameState=GameState.GAMEMENU;
				Messenger<bool>.Broadcast("showShop",true);
				Messenger.Broadcast("buttonClick");
			}
			else if(GameData.hitGuiTextureBg(exitGUITextureBg,exitGUITexture))
			{
				Messenger.Broadcast("buttonClick");
				Application.Quit();
			}
			else if(GameData.hitGuiTexture(rateTexture)) {
				U3dCallAndroid.showRateDlgFromBtn();
				Messenger.Broadcast("buttonClick");
			}else if (Input.GetKeyDown(KeyCode.Escape)) {
				if (GameData.isZh)
				{
				 	U3dCallAndroid.showPopAd();
				} else {
					U3dCallAndroid.showAirAndLeadAds();
				}
			}
		}
	} 
	void OnGUI()
	{
	}
}
