/*
 * Shop screen that runs only in GAMESHOP, refreshing the coin texts each frame and routing its two
 * buttons' messenger events to U3dCallAndroid. Closing, by button, Escape or a nonzero playerWin,
 * restores gameState to preGameState and reopens the buy screen when that was the earlier state.
 */
using UnityEngine;

public class Shop : MonoBehaviour
{
    public GUITexture closeGUITexture;
    public GUIText shopCoinCountText;
    public GUIText shopAdsGetCoinText;

    /// <summary>
    /// Closing the shop sets gameState to this value, so it must hold the state the shop was opened
    /// from.
    /// </summary>
    public static GameState preGameState;

    // Use this for initialization
    void Start()
    {
        Messenger.AddListener("clickAdsBtn", clickAdsBtn);
        Messenger.AddListener("clickPayBtn", clickPayBtn);
    }

    public void setBuyDataToUI()
    {
        shopAdsGetCoinText.text = GameData.shopAdsGetCoinStr;
        // The "$" in the template becomes the coins-per-point number.
        shopAdsGetCoinText.text =
shopAdsGetCoinText.text.Replace("$", string.Empty + GameData.getCoinsPerPoint);

        shopCoinCountText.text = string.Empty + GameData.coinCount;
    }

    public void clickAdsBtn()
    {
        if (GameData.isZh)
        {
            U3dCallAndroid.showOffer();
        }
        else {
            U3dCallAndroid.showAirAndLeadAds();
        }
    }

    public void clickPayBtn() 
    {
        U3dCallAndroid.openAlipay();
    }

    // Update is called once per frame
    void Update()
    {
        if (GameData.gameState != GameState.GAMESHOP)
        {
            return;
        }
        setBuyDataToUI();

        if (GameData.hitGuiTexture(closeGUITexture) || (Input.GetKeyDown(KeyCode.Escape)) || GameData.playerWin != 0)
        {
            Messenger.Broadcast("buttonClick");
            GameData.gameState = preGameState;

            // Returning to the buy screen needs it shown again, since only the shop is hidden
            // below.
            if (GameData.gameState == GameState.GAMEBUY)
            {
                Messenger<bool>.Broadcast("showBuy", true);
            }
            Messenger<bool>.Broadcast("showShop", false);
        }
    }
}
