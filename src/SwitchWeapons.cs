/*
 * Weapon screen that runs only in GAMESWITCHWEAPONS, showing clip counts, paging between three
 * pages and handling buy and select clicks. The static showPageIndex is read by _GUI to pick which
 * page object to show, so each page change rebroadcasts showSwitchWeaponsObject. A buy click moves
 * to GAMEBUY with Buy.weaponsIndex set; a picture click saves the gun and, only when opened from
 * gameplay, switches it at once.
 */
using UnityEngine;

public class SwitchWeapons : MonoBehaviour
{
    public static GameState preGameState;
    public GUITexture closeGUITexture;
    public GUITexture preGUITexture, nextGUITexture;

    public UILabel weaponsPage;
    public GUITexture[] buyButtons, weaponsPic;
    public GUIText[] countLabels;
    /// <summary>
    /// Kept between 1 and 3 here; _GUI briefly sets it to 0 to show every page.
    /// </summary>
    public static int showPageIndex = 1;

    // Use this for initialization
    void Start()
    {
        weaponsPage.text = showPageIndex + "";
        weaponsPage.gameObject.SetActiveRecursively(false);

        Messenger.AddListener("handerSwitchWeaponsBack", handerSwitchWeaponsBack);
    }

    public void setSwitchWeaponsDataToUI()
    {
        for (int i = 0; i < countLabels.Length; i++)
        {
            // Label i reads gunsBulletsClip[i], so that array needs at least countLabels.Length
            // entries.
            countLabels[i].text = string.Empty + GameData.gunsBulletsClip[i];

        }
    }

    private void handerSwitchWeaponsBack()
    {
        Messenger.Broadcast("buttonClick");
        weaponsPage.gameObject.SetActiveRecursively(false);
        Messenger<bool>.Broadcast("showSwitchWeaponsObject", false);
        GameData.gameState = preGameState;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameData.gameState != GameState.GAMESWITCHWEAPONS)
        {
            return;
        }

        setSwitchWeaponsDataToUI();
        weaponsPage.gameObject.SetActiveRecursively(true);
        if (GameData.hitGuiTexture(closeGUITexture) || (GameData.playerWin != 0))
        {
            handerSwitchWeaponsBack();
        }
        else if (GameData.hitGuiTexture(preGUITexture))
        {
            // Paging clamps to 1..3, then the rebroadcast makes _GUI show the page now indexed.
            if (showPageIndex > 1)
                showPageIndex--;
            weaponsPage.text = showPageIndex + "";
            Messenger.Broadcast("buttonClick");
            Messenger<bool>.Broadcast("showSwitchWeaponsObject", true);
        }
        else if (GameData.hitGuiTexture(nextGUITexture))
        {
            if (showPageIndex < 3)
                showPageIndex++;
            weaponsPage.text = showPageIndex + "";
            Messenger.Broadcast("buttonClick");
            Messenger<bool>.Broadcast("showSwitchWeaponsObject", true);
        }
        else
        {
            for (int i = 0; i < buyButtons.Length; i++)
            {
                if (GameData.hitGuiTexture(buyButtons[i]))
                {
                    Messenger.Broadcast("buttonClick");
                    // The button's position in buyButtons becomes the weapon index handed to the
                    // buy screen.
                    Buy.weaponsIndex = i;
                    GameData.gameState = GameState.GAMEBUY;
                    Messenger<bool>.Broadcast("showBuy", true);
                    Messenger<bool>.Broadcast("showSwitchWeaponsObject", false);
                    weaponsPage.gameObject.SetActiveRecursively(false);
                }
            }
            for (int i = 0; i < weaponsPic.Length; i++)
            {
                // The picture's position in weaponsPic is used as the weapon index, so it must
                // match the weapons prefab order.
                if (GameData.hitGuiTexture(weaponsPic[i]))
                {
                    // Outside gameplay there is no live player to replace, so only
                    // saveCurSelectedGun records the choice.
                    if (preGameState == GameState.GAMEPLAY)
                        Messenger<int>.Broadcast("switchWeapon", i);
                    Messenger.Broadcast("buttonClick");
                    GameData.gameState = preGameState;
                    weaponsPage.gameObject.SetActiveRecursively(false);
                    Messenger<bool>.Broadcast("showSwitchWeaponsObject", false);
                    GameData.saveCurSelectedGun(i);
                }
            }
        }

    }
}
