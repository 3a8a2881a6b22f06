/*
 * Shows and hides UI groups in response to messenger events registered in Awake, which Unity runs
 * before any Start, so broadcasts from other components' Start reach these listeners. showAll
 * activates every group with binit set so the shop's payment objects stay visible, while initGUI
 * leaves only the menu active. Weapon pages are chosen from SwitchWeapons.showPageIndex each time
 * that group is shown.
 */
using UnityEngine;

public class _GUI : MonoBehaviour
{
    public GameObject menuObject;
    public GameObject mainGameObject;

    public GameObject lifeValueUISlider;
    public GameObject switchWeaponsObject;
    public GameObject switchWeaponsPage1, switchWeaponsPage2, switchWeaponsPage3;
    public GameObject aboutObject;
    public GameObject buyObject, buyPage;
    public GameObject playProperty, playPropertyPage;
    public GameObject shopPage, shopObject;
    public GameObject shopZFB, shopZFBBtn;
    public GameObject gameDesc;

    bool binit = false;

    // Use this for initialization
    void Awake()
    {
        Messenger<bool>.AddListener("showMenu", showMenu);
        Messenger<bool>.AddListener("showSwitchWeaponsObject", showSwitchWeaponsObject);
        Messenger.AddListener("showAll", showAll);
        Messenger.AddListener("initGUI", initGUI);
        Messenger<bool>.AddListener("showAbout", showAbout);
        Messenger<bool>.AddListener("showBuy", showBuy);
        Messenger<bool>.AddListener("showPlayProperty", showPlayProperty);
        Messenger<bool>.AddListener("showMainGame", showMainGame);
        Messenger<bool>.AddListener("showShop", showShop);
        Messenger<bool>.AddListener("showGameDesc", showGameDesc);
    }

    void Update()
    {
    }

    public void showAll()
    {
        // binit stops showShop from hiding the payment objects while everything is being
        // activated.
        binit = true;
        // Index 0 makes showSwitchWeaponsObject activate all three pages; it is set back to 1
        // straight after.
        SwitchWeapons.showPageIndex = 0;
        showMenu(true);
        showSwitchWeaponsObject(true);
        showAbout(true);
        SwitchWeapons.showPageIndex = 1;
        showBuy(true);
        showPlayProperty(true);
        showMainGame(true);
        showShop(true);
        showGameDesc(true);
        binit = false;
    }

    public void initGUI()
    {
        showMenu(true);
        showSwitchWeaponsObject(false);
        showAbout(false);
        showBuy(false);
        showPlayProperty(false);
        showMainGame(false);
        showShop(false);
        showGameDesc(false);
    }

    public void showMenu(bool b)
    {
        menuObject.SetActiveRecursively(b);
    }

    public void showAbout(bool b)
    {
        aboutObject.SetActiveRecursively(b);
    }

    public void showBuy(bool b)
    {
        buyObject.SetActiveRecursively(b);
        buyPage.SetActiveRecursively(b);
    }

    public void showPlayProperty(bool b)
    {
        playProperty.SetActiveRecursively(b);
        playPropertyPage.SetActiveRecursively(b);
    }

    public void showMainGame(bool b)
    {
        lifeValueUISlider.SetActiveRecursively(b);
    }

    public void showGameDesc(bool b)
    {
        gameDesc.SetActiveRecursively(b);
        // Mirrors visibility into GameData so other code can tell whether the description is open.
        GameData.bShowGameDesc = b;
    }

    public void showSwitchWeaponsObject(bool b)
    {
        switchWeaponsObject.SetActiveRecursively(b);
        // Pages are picked only when showing; hiding toggles just the parent group.
        if (b)
        {
            // Example: index 2 activates page 2 and deactivates pages 1 and 3.
            switch (SwitchWeapons.showPageIndex)
            {
                case 0:
                    switchWeaponsPage1.SetActiveRecursively(true);
                    switchWeaponsPage2.SetActiveRecursively(true);
                    switchWeaponsPage3.SetActiveRecursively(true);
                    break;
                case 1:
                    switchWeaponsPage1.SetActiveRecursively(true);
                    switchWeaponsPage2.SetActiveRecursively(false);
                    switchWeaponsPage3.SetActiveRecursively(false);
                    break;
                case 2:
                    switchWeaponsPage1.SetActiveRecursively(false);
                    switchWeaponsPage2.SetActiveRecursively(true);
                    switchWeaponsPage3.SetActiveRecursively(false);
                    break;
                case 3:
                    switchWeaponsPage1.SetActiveRecursively(false);
                    switchWeaponsPage2.SetActiveRecursively(false);
                    switchWeaponsPage3.SetActiveRecursively(true);
                    break;
                // An index outside 0..3 leaves the pages as the recursive activation above left
                // them.
                default:
                    break;
            }
        }
    }

    public void showShop(bool b)
    {
        shopPage.SetActiveRecursively(b);
        shopObject.SetActiveRecursively(b);

        // Outside showAll, the payment objects stay visible only when both bShouZFB and isZh are
        // true.
        if (!binit && (!GameData.bShouZFB || !GameData.isZh))
        {
            shopZFB.SetActiveRecursively(false);
            shopZFBBtn.SetActiveRecursively(false);
        }
    }
}
