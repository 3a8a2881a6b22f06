/*
 * Runs the ammo purchase panel for the gun at weaponsIndex. While the state is GAMEBUY, Update
 * refreshes the texts every frame and handles close or shop taps. clickBuyBtn is reached through
 * the "clickBuyBtn" message; it charges coins and adds clips.
 */
using UnityEngine;

public class Buy : MonoBehaviour {
	public GUITexture closeGUITexture;
	public GUIText count;
	public UIInput buyCountInput;
	public GUIText bulletPrice;
	public GUIText coinCount;
	public GUITexture shopTexture;
	public static int weaponsIndex=0;
	// Use this for initialization
	void Start () {
		Messenger.AddListener("clickBuyBtn",clickBuyBtn);
	}
	
	public void setBuyDataToUI(){
		count.text=""+GameData.gunsBulletsClip[weaponsIndex];
		
		
		coinCount.text=""+GameData.coinCount;		
		// clipPrice is a template: "$" becomes the guns entry and "%" becomes that gun's clip
		// price.
		bulletPrice.text=GameData.clipPrice;
		bulletPrice.text=bulletPrice.text.Replace("$",""+GameData.guns[weaponsIndex]);
		bulletPrice.text=bulletPrice.text.Replace("%",""+GameData.gunsBulletsPrice[weaponsIndex]);
	}
	
	public void clickBuyBtn() {
		try{
			int buyCount=int.Parse(buyCountInput.text);
			// Zero passes this check and costs nothing.
			if (buyCount<0) {
				Messenger<string>.Broadcast("showMsg",GameData.enterNumbers);
				return;
			}
			// checked turns an overflowing total into an exception, which is caught below like bad
			// input. For example, 3 clips at 20 cost 60, so 100 coins become 40.
			int buyPrice=checked(buyCount*GameData.gunsBulletsPrice[weaponsIndex]);
			if (buyPrice>GameData.coinCount) {
				Messenger<string>.Broadcast("showMsg",GameData.noCoins);
			} else {
				GameData.saveCoinCount(GameData.coinCount-buyPrice);
				GameData.saveGunBulletsClip(weaponsIndex,GameData.gunsBulletsClip[weaponsIndex]+buyCount);
				string buySuccessStr=GameData.buySuccess;
				buySuccessStr=buySuccessStr.Replace("$",""+buyPrice);
				Messenger<string>.Broadcast("showMsg",buySuccessStr);
			}
		}catch(System.Exception){
			Messenger<string>.Broadcast("showMsg",GameData.enterNumbers);
		}
	}
	// Update is called once per frame
	void Update () {
		if (GameData.gameState != GameState.GAMEBUY) {
			return;
		}
		
		setBuyDataToUI();
		// A nonzero playerWin also closes the panel back to weapon switching.
		if (GameData.hitGuiTexture(closeGUITexture) || GameData.playerWin !=0 || Input.GetKeyDown(KeyCode.Escape)) {
			Messenger.Broadcast("buttonClick");
			GameData.gameState=GameState.GAMESWITCHWEAPONS;
			Messenger<bool>.Broadcast("showBuy",false);
			Messenger<bool>.Broadcast("showSwitchWeaponsObject",true);
		}else if(GameData.hitGuiTexture(shopTexture)){
			GameData.gameState=GameState.GAMESHOP;
			// Records GAMEBUY as the state the shop goes back to.
			Shop.preGameState=GameState.GAMEBUY;
			Messenger<bool>.Broadcast("showShop",true);
			Messenger<bool>.Broadcast("showBuy",false);
			Messenger.Broadcast("buttonClick");
		}
	}
}
