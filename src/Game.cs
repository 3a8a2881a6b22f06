/*
 * Tracks the live player object and its controller transform in static fields, keeps this object
 * on the player each frame, and reacts to messenger events for weapon switching, level pass or
 * fail, restart and repositioning. A weapon switch replaces the whole player object with a new
 * instance of the chosen weapon prefab and re-points both static fields at it. Pass and fail both
 * flush data, schedule startGame six seconds later and schedule an ad or rating prompt. startGame
 * clears gangsters, repositions the player, respawns the selected gun and resets life and game
 * state.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    public static Transform player;
    public static Transform playerController;
    public GameObject leiDaDianPlayer;
    public GUITexture leiDaDianGuiTexture;

    public GameObject policeObj;
    public GameObject[] weapons;

    // Use this for initialization
    void Start()
    {
        // When this check fails, Start returns before any listener is registered, so none of the
        // event handlers below are ever reached through the messenger.
        if (!U3dCallAndroid.isValidPackage())
            return;

        player = GameObject.Find("_Player").transform;

        Messenger<int>.AddListener("switchWeapon", switchWeapon);
        Messenger.AddListener("PassLevel", PassLevel);
        Messenger.AddListener("failLevel", failLevel);
        Messenger.AddListener("startGame", startGame);
        Messenger.AddListener("setPlayerPosition", setPlayerPosition);
    }

    private void showLeiDaDian()
    {
        Rect r = leiDaDianGuiTexture.pixelInset;

        // Places the marker texture from this object's world x and z, scaled by GameData.xs and ys
        // and offset by half the screen; with x = 10, xs = 2 and a screen 800 wide, r.x = -20 -
        // 400 = -420.
        r.x = -transform.position.x * GameData.xs - Screen.width * 0.5f;
        r.y = Screen.height * 0.5f - (-transform.position.z * GameData.ys);
        leiDaDianGuiTexture.pixelInset = r;
    }

    // Update is called once per frame
    void Update()
    {
        // Unity objects compare false once destroyed, so after a weapon swap or a lost reference
        // both fields are fetched again by the "_Player" name and following resumes on the next
        // frame.
        if (!player || !playerController)
        {
            GameObject playerObject = GameObject.Find("_Player");
            if (playerObject)
            {
                player = playerObject.transform;
                Player playerScript = playerObject.GetComponent<Player>();
                playerController = playerScript.playerController.transform;
            }
            return;
        }
        transform.position = player.position;
        showLeiDaDian();
    }

    public void switchWeapon(int index)
    {
        // A NULL gun is not stored as the selection, so a later startGame respawns the last real
        // gun.
        GUNS curGun = (GUNS)index;
        if (curGun != GUNS.NULL)
            GameData.curSelectedGun = index;

        switch (curGun)
        {
            case GUNS.M3:
                Player.ShootingInterval = 1.3f;
                break;
            case GUNS.DESERTEAGLE:
                Player.ShootingInterval = 0.15f;
                break;
            default:
                Player.ShootingInterval = 0.1f;
                break;
        }
        // The current player may carry either name, depending on whether the last switch was to
        // NULL.
        GameObject curPlayer = GameObject.Find("_Player");
        if (!curPlayer)
        {
            curPlayer = GameObject.Find("_PlayerFail");
        }
        if (curPlayer)
        {
            playerController = curPlayer.GetComponent<Player>().playerController.transform;
        }
        // Pitch is zeroed so the new instance spawns level with the controller's heading.
        Vector3 euler1 = playerController.eulerAngles;
        euler1.x = 0;
        playerController.eulerAngles = euler1;
        // The index is used directly into weapons, so prefab order must match the GUNS values.
        var newPlayer = Instantiate(weapons[index], player.position, playerController.rotation) as GameObject;
        if (curGun != GUNS.NULL)
            newPlayer.name = "_Player";
        else
            newPlayer.name = "_PlayerFail";

        player = newPlayer.transform;
        playerController = newPlayer.GetComponent<Player>().playerController.transform;

        // The old object is destroyed only after its position and rotation have been used for the
        // new one.
        Destroy(curPlayer.gameObject);
        newPlayer.BroadcastMessage("initPlay");
        // If the selected gun's loaded ammo is empty while clips remain, one clip's worth is
        // loaded; the clip count itself is not changed here.
        if (GameData.gunBullets[GameData.curSelectedGun] == 0 &&
            GameData.gunsBulletsClip[GameData.curSelectedGun] > 0
            )
        {
            GameData.gunBullets[GameData.curSelectedGun] = GameData.gunsBulletsPerClip[GameData.curSelectedGun];
        }
    }

    public void PassLevel()
    {
        Messenger<string>.Broadcast("showMsg", GameData.successPassed);
        GameData.FlushAllData();
        // Invoke finds startGame by name, so the method being private does not matter.
        Invoke("startGame", 6);
        showAdsOrRateDlg();
    }

    private void showAdsOrRateDlg()
    {
        // Outside isZh, showCount picks the prompt: 6 gives ads after 3 s, 7 gives the rating
        // dialog after 2.5 s; showCount is only read here.
        if (GameData.isZh)
            Invoke("popAds", 1.5f);
        else
        {
            if (U3dCallAndroid.showCount % 3 == 0)
                Invoke("popAds", 3);
            else
                Invoke("showRate", 2.5f);
        }
    }

    private void popAds()
    {
        if (GameData.isZh)
        {
            U3dCallAndroid.showPopAd();
        }
        else
        {
            U3dCallAndroid.showAirAndLeadAds();
        }
    }

    public void showRate()
    {
        if (!GameData.isZh)
            U3dCallAndroid.showRateDlg();
    }

    public void failLevel()
    {
        Messenger<string>.Broadcast("showMsg", GameData.failPass);
        Messenger.Broadcast("PlayerdDie");

        // The police object appears 1.5 units ahead of the player along the controller's forward
        // direction.
        Vector3 u = playerController.TransformDirection(Vector3.forward);
        Vector3 pos = player.position;
        pos = pos + 1.5f * u;
        Instantiate(policeObj, pos, playerController.rotation);

        GameData.FlushAllData();
        Invoke("startGame", 6);
        showAdsOrRateDlg();
    }

    void startGame()
    {
        GameObject[] gForClean;
        // Both dead and living gangsters are removed before new ones are made.
        gForClean = GameObject.FindGameObjectsWithTag("GangstersDeath");
        foreach (GameObject gObj in gForClean)
        {
            Destroy(gObj.gameObject);
        }
        gForClean = GameObject.FindGameObjectsWithTag("Gangsters");
        foreach (GameObject gObj in gForClean)
        {
            Destroy(gObj.gameObject);
        }

        // Position is set first because switchWeapon spawns the new weapon at player.position.
        setPlayerPosition();

        switchWeapon(GameData.curSelectedGun);
        // Counters and life are reset before makeGangsters is broadcast, so new gangsters start
        // from a clean count.
        Gangster.curFindingOrFightingGCount = 0;
        Player.lifeValue = 100;
        Messenger.Broadcast("makeGangsters");
        GameData.playerWin = 0;
        GameData.gameState = GameState.GAMEPLAY;
    }

    public void setPlayerPosition()
    {
        GameObject[] playerPoss = GameObject.FindGameObjectsWithTag("PlayerPos");
        // The integer Random.Range excludes its upper bound, so any PlayerPos object can be
        // picked.
        GameObject playerPos = playerPoss[Random.Range(0, playerPoss.Length)];
        player.position = playerPos.transform.position;
        player.rotation = playerPos.transform.rotation;
    }

    public void AddPointsByPay(string coinsStr)
    {
        try
        {
            // Any parse failure is swallowed: no coins are added and no message is shown.
            int count = int.Parse(coinsStr);
            string msg = GameData.getCoinDesc;
            msg = msg.Replace("$", string.Empty + count);
            GameData.saveCoinCount(GameData.coinCount + count);
            Messenger<string>.Broadcast("showMsg", msg);
        }
        catch (System.Exception)
        {
        }
    }

    public void AddPointsByAds(string coinsStr)
    {
        try
        {
            // The parsed points are multiplied by getCoinsPerPoint; 5 points at 10 per point add
            // 50 coins.
            int count = int.Parse(coinsStr) * GameData.getCoinsPerPoint;
            string msg = GameData.getCoinDesc;
            msg = msg.Replace("$", string.Empty + count);
            GameData.saveCoinCount(GameData.coinCount + count);
            Messenger<string>.Broadcast("showMsg", msg);
        }
        catch (System.Exception)
        {
        }
    }

}
