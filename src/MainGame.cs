/*
 * Drives the in-game HUD. Update rewrites life, ammo, coins and the gun icon every frame in any
 * state, then ignores input while playerWin is nonzero. Escape is checked before the GAMEPLAY
 * gate, so it also leaves weapon switching, while taps count only during play.
 */
using UnityEngine;

public class MainGame : MonoBehaviour {
	public GUITexture backGUITexture;
	public GUITexture weaponsRectTexture;

	public UISlider lifeValueUISlider;
	public GUIText ziDanText;
	public GUIText danJiaText;
	public GUIText coinCountText;
	
	GUITexture[] weaponsPics;
	public GUITexture gunUsing;
	public GUITexture gameInfo;
	void Awake() {
		// Needs a SwitchWeapons on the same object; its pictures are indexed by curSelectedGun.
		weaponsPics=GetComponent<SwitchWeapons>().weaponsPic;
	}
	public void setMainGameDataToUI()
	{
		// A life of 75 shows as a slider value of 0.75.
		lifeValueUISlider.sliderValue=Player.lifeValue*0.01f;
		ziDanText.text=""+GameData.gunBullets[GameData.curSelectedGun];
		danJiaText.text=""+GameData.gunsBulletsClip[GameData.curSelectedGun];
		coinCountText.text=""+GameData.coinCount;
		
		
		//init gun pic
		gunUsing.texture=weaponsPics[GameData.curSelectedGun].texture;
		gunUsing.color=weaponsPics[GameData.curSelectedGun].color;
	}
	
	void handerBack() {
		// Clears every object tagged GangstersDeath or Gangsters, so nothing from the round
		// remains when the menu shows.
		GameObject[] gangstersDeaths=GameObject.FindGameObjectsWithTag("GangstersDeath");
		foreach (GameObject gangstersDeath in gangstersDeaths)
		{
			Destroy(gangstersDeath.gameObject);
		}
		gangstersDeaths=GameObject.FindGameObjectsWithTag("Gangsters");
		foreach (GameObject gangster in gangstersDeaths)
		{
			Destroy(gangster.gameObject);
		}
		GameData.gameState=GameState.GAMEMENU;
		Messenger.Broadcast("buttonClick");
		Messenger<int>.Broadcast("switchWeapon",(int)GUNS.NULL);
		Messenger<bool>.Broadcast("showMenu",true);
		Messenger<bool>.Broadcast("showMainGame",false);
	}
	
	// Update is called once per frame
	void Update () {
		setMainGameDataToUI();
		if (GameData.playerWin !=0) {
			return;
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (GameData.gameState == GameState.GAMEPLAY) {
				handerBack();
			} else if (GameData.gameState==GameState.GAMESWITCHWEAPONS) {
				Messenger.Broadcast("handerSwitchWeaponsBack");
			}
		}
		// After handerBack the state is GAMEMENU, so this gate also stops tap handling in the same
		// frame the Escape was handled.
		if (GameData.gameState != GameState.GAMEPLAY) {
			return;
		}
		
		if (GameData.hitGuiTexture(backGUITexture)) {
			handerBack();
		}
		else if (GameData.hitGuiTexture(weaponsRectTexture))
		{
			// Tells SwitchWeapons to return to play when it closes.
			SwitchWeapons.preGameState=GameState.GAMEPLAY;
			GameData.gameState = GameState.GAMESWITCHWEAPONS;
			Messenger.Broadcast("buttonClick");
			Messenger<bool>.Broadcast("showSwitchWeaponsObject",true);
		} else if(GameData.hitGuiTexture(gameInfo)) {
			Messenger<bool>.Broadcast("showGameDesc",!GameData.bShowGameDesc);
			Messenger.Broadcast("buttonClick");
		}
	}
}
