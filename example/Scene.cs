// The host's part: builds in code the scene the scripts expect, with blank placeholder art, fonts and
// clips, and wires each public field as the editor's inspector would.
using System;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;

/// <summary>
/// Build is the entry point. It creates prefabs and scene objects and then assigns the scripts'
/// public fields directly.
/// </summary>
static class Scene
{
	// Every gun child in GUNS order; sg552 shares a controller, the last player has no gun.
	static readonly string[] gunNames = { "deagle", "ak47", "sg552", "m4a1", "mp5", "aug", "p90", "m3", "mac10" };
	/// <summary>
	/// This array is index-aligned with gunNames. Player indexes both arrays with the same gun
	/// number, so the two must keep the same length and order.
	/// </summary>
	static readonly Type[] gunSounds = { typeof(DeagleSoundController), typeof(AK47SoundController), typeof(AK47SoundController),
		typeof(M4A1SoundController), typeof(Mp5SoundController), typeof(AugSoundController), typeof(P90SoundController),
		typeof(M3SoundController), typeof(Mac10SoundController) };
	/// <summary>
	/// Build makes one Font per size, named "MSYH" plus the size, and passes them to AdjustGui in
	/// this order.
	/// </summary>
	static readonly int[] fontSizes = { 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 20, 24, 28 };

	static GameObject Make(string name, Transform parent = null, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>
	/// It returns the same object so that creation, placement and AddComponent can be chained.
	/// </summary>
	static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Texture Art(string name) { return new Texture { name = name }; }

	// A GUITexture laid out on the 800x480 reference screen, its inset measured from the centre.
	static GUITexture Tex(string name, Transform parent, float x, float y, float w, float h)
	{
		// The object sits at (0.5, 0.5), the viewport centre, so the inset is an offset from
		// mid-screen. For example, "Play" at (-100, 60, 200, 50) spans 100 px either side of the
		// centre.
		GameObject go = At(Make(name, parent, "GUI"), 0.5f, 0.5f, 0);
		var t = go.AddComponent<GUITexture>();
		t.pixelInset = new Rect(x, y, w, h);
		t.texture = Art(name);
		return t;
	}

	static GUIText Text(string name, Transform parent, float x, float y, Font font, string text = "")
	{
		// It is placed like Tex, with pixelOffset measured from the centre and a font size of 14.
		GameObject go = At(Make(name, parent, "GUI"), 0.5f, 0.5f, 0);
		var t = go.AddComponent<GUIText>();
		t.pixelOffset = new Vector2(x, y);
		t.font = font;
		t.fontSize = 14;
		t.text = text;
		return t;
	}

	static T Widget<T>(string name, Transform parent) where T : Component { return Make(name, parent).AddComponent<T>(); }

	// Blank clips for every AudioClip field a component leaves empty; arrays get four.
	static void Clips(Component c, string owner)
	{
		// Every public field whose type is exactly AudioClip or AudioClip[] is overwritten,
		// whatever it held before. Owner "deagle" and field "fire" give "deagle/fire", and an
		// array field "shots" gets "deagle/shots0" to "deagle/shots3".
		foreach (FieldInfo f in c.GetType().GetFields())
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(c, new AudioClip { name = owner + "/" + f.Name });
			else if (f.FieldType == typeof(AudioClip[]))
				f.SetValue(c, new[] { 0, 1, 2, 3 }.Select(i => new AudioClip { name = owner + "/" + f.Name + i }).ToArray());
	}

	static GameObject Effect(string name)
	{
		GameObject go = Make(name);
		go.AddComponent<ParticleSystem>();
		// Each hit effect carries a ParticleSystem and a DestroyEffect with a 0.5 s duration.
		go.AddComponent<DestroyEffect>().duration = 0.5f;
		return Host.MakePrefab(go);
	}

	static GameObject Player(int gun, GameObject[] arms, GameObject hitWall, GameObject bleed)
	{
		GameObject root = Make("_Player");
		root.AddComponent<CharacterController>();
		var player = root.AddComponent<Player>();
		// The view child sits at eye height 1.6 and parents the camera, the muzzle effect,
		// shootPos and the gun.
		GameObject view = At(Make("playerController", root.transform), 0, 1.6f, 0);
		Make("Main Camera", view.transform, "MainCamera").AddComponent<Camera>();
		Make("towardto", root.transform);
		GameObject fire = Make("fireEffect", view.transform);
		fire.AddComponent<ParticleSystem>();
		GameObject shootPos = At(Make("shootPos", view.transform), 0.3f, -0.3f, 1.2f);
		// Index gunNames.Length (9) skips this block, so that player's gunObject is never
		// assigned.
		if (gun < gunNames.Length) {
			GameObject g = At(Make(gunNames[gun], view.transform), 0.3f, -0.3f, 0.5f);
			g.AddComponent<Animation>();
			g.AddComponent<GunAnim>();
			// The sound controller is added by its Type so the array picks it, and its clips are
			// named after the gun.
			Clips(g.AddComponent(gunSounds[gun]), gunNames[gun]);
			player.gunObject = g;
		}
		player.armGuiTextureObjs = arms;
		player.shootPos = shootPos.transform;
		player.fireEffect = fire;
		player.hitWallEffect = hitWall;
		player.bleedEffect = bleed;
		player.playerController = view;
		// -1 sets every bit, which selects all layers.
		player.layerMask = -1;
		return Host.MakePrefab(root);
	}

	static GameObject Gangster(GameObject radarDot)
	{
		// The "Gangsters" tag is set on the root, and the one prefab made here becomes
		// GangstersManager.gangster.
		GameObject root = Make("gangster", null, "Gangsters");
		root.AddComponent<CharacterController>();
		root.AddComponent<NavMeshAgent>();
		root.AddComponent<Animation>();
		var gangster = root.AddComponent<global::Gangster>();
		root.AddComponent<GangsterAnim>();
		root.AddComponent<GangsterSoundController>();
		// Clips are filled on both the AK47 controller and the Gangster script itself.
		Clips(root.AddComponent<AK47SoundController>(), "gangster");
		Clips(gangster, "gangster");
		GameObject body = Make("smd", root.transform);
		body.AddComponent<Renderer>();
		gangster.smdObj = body;
		gangster.fireEffectPos = At(Make("fireEffectPos", root.transform), 0.2f, 1.4f, 0.6f).transform;
		gangster.fireEffectParticleSystem = Make("fireEffect", root.transform).AddComponent<ParticleSystem>();
		// Every gangster copy refers to the same radar dot prefab.
		gangster.leiDaDianObj = radarDot;
		return Host.MakePrefab(root);
	}

	// One language's GUI tree: menu, HUD, weapons, buy, shop, settings, about and the game description.
	static GameObject Gui(bool zh)
	{
		// The two language trees differ only in font name, root name and a few texts. Their layout
		// is identical.
		var font = new Font { name = zh ? "MSYH14" : "Arial" };
		GameObject root = Make(zh ? "GUI_ZH" : "GUI_EN");
		Transform r = root.transform;
		var gui = root.AddComponent<_GUI>();
		var menu = root.AddComponent<Menu>();
		var mainGame = root.AddComponent<MainGame>();
		var switchWeapons = root.AddComponent<SwitchWeapons>();
		var about = root.AddComponent<About>();
		var property = root.AddComponent<PlayerProperty>();
		var buy = root.AddComponent<Buy>();
		var shop = root.AddComponent<Shop>();

		// The assignment sets gui.menuObject and also gives the parent for the menu textures. Each
		// background shares its button's rect.
		Transform m = (gui.menuObject = Make("Menu", r)).transform;
		menu.playGUITextureBg = Tex("PlayBg", m, -100, 60, 200, 50);
		menu.playGUITexture = Tex("Play", m, -100, 60, 200, 50);
		menu.weaponsGUITextureBg = Tex("WeaponsBg", m, -100, 0, 200, 50);
		menu.weaponsGUITexture = Tex("Weapons", m, -100, 0, 200, 50);
		menu.settingGUITextureBg = Tex("SettingBg", m, -100, -60, 200, 50);
		menu.settingGUITexture = Tex("Setting", m, -100, -60, 200, 50);
		menu.aboutGUITextureBg = Tex("AboutBg", m, -100, -120, 200, 50);
		menu.aboutGUITexture = Tex("About", m, -100, -120, 200, 50);
		menu.exitGUITextureBg = Tex("ExitBg", m, -100, -180, 200, 50);
		menu.exitGUITexture = Tex("Exit", m, -100, -180, 200, 50);
		menu.soundTexture = Tex("Sound", m, 300, 170, 50, 50);
		menu.soundCloseTexture = Tex("SoundClose", m, 300, 170, 50, 50);
		menu.shopTexture = Tex("Shop", m, 240, 170, 50, 50);
		menu.rateTexture = Tex("Rate", m, 180, 170, 50, 50);

		// The one HUD object is stored in both gui fields. The UISlider that MainGame reads is the
		// child "Life".
		GameObject hud = gui.lifeValueUISlider = gui.mainGameObject = Make("HUD", r);
		Transform h = hud.transform;
		mainGame.lifeValueUISlider = Widget<UISlider>("Life", h);
		mainGame.ziDanText = Text("Bullets", h, 250, -200, font);
		mainGame.danJiaText = Text("Clips", h, 320, -200, font);
		mainGame.coinCountText = Text("Coins", h, 250, 200, font);
		mainGame.weaponsRectTexture = Tex("WeaponsRect", h, 100, -235, 100, 50);
		mainGame.gunUsing = Tex("GunUsing", h, 110, -230, 80, 40);
		mainGame.backGUITexture = Tex("Back", h, -390, 190, 40, 40);
		mainGame.gameInfo = Tex("GameInfo", h, -330, 190, 40, 40);
		// Joystick reads the screen rect of this same GUITexture.
		Tex("LeftJoystick", h, -380, -220, 120, 120).gameObject.AddComponent<Joystick>();
		// No field here refers to these textures; each has only its name. "squat" and "upright"
		// share a rect.
		Tex("FireButton", h, 290, -200, 100, 100);
		Tex("Reload", h, 180, -200, 60, 60);
		Tex("jump", h, 310, -80, 60, 60);
		Tex("squat", h, 310, 10, 60, 60);
		Tex("upright", h, 310, 10, 60, 60);
		Tex("Radar", h, -400, 86, 154, 154);

		GameObject weapons = gui.switchWeaponsObject = Make("WeaponsScreen", r);
		Transform w = weapons.transform;
		switchWeapons.closeGUITexture = Tex("WeaponsClose", w, 340, 180, 40, 40);
		switchWeapons.preGUITexture = Tex("Prev", w, -390, -20, 40, 40);
		switchWeapons.nextGUITexture = Tex("Next", w, 350, -20, 40, 40);
		switchWeapons.weaponsPage = Widget<UILabel>("Page", w);
		// All three arrays have 9 slots, and the three pages of three fill them.
		switchWeapons.weaponsPic = new GUITexture[gunNames.Length];
		switchWeapons.buyButtons = new GUITexture[gunNames.Length];
		switchWeapons.countLabels = new GUIText[gunNames.Length];
		var pages = new GameObject[3];
		for (int p = 0; p < 3; p++) {
			pages[p] = Make("Page" + (p + 1), w);
			for (int k = 0; k < 3; k++) {
				// For page p and slot k the index is p*3+k. Page 2, slot 3 is index 5, with its
				// picture at x = -320 + 2*220 = 120.
				int i = p * 3 + k;
				string gun = GameData.guns[i];
				switchWeapons.weaponsPic[i] = Tex(gun, pages[p].transform, -320 + k * 220, 0, 160, 80);
				switchWeapons.buyButtons[i] = Tex("Buy" + gun, pages[p].transform, -320 + k * 220, -80, 70, 40);
				// The count text sits 90 px right of its picture's left edge, between the picture
				// and the buy button.
				switchWeapons.countLabels[i] = Text("Clips" + gun, pages[p].transform, -230 + k * 220, -60, font);
			}
		}
		gui.switchWeaponsPage1 = pages[0];
		gui.switchWeaponsPage2 = pages[1];
		gui.switchWeaponsPage3 = pages[2];

		Transform bp = (gui.buyPage = Make("BuyPage", r)).transform;
		buy.closeGUITexture = Tex("BuyClose", bp, 340, 180, 40, 40);
		buy.shopTexture = Tex("BuyShop", bp, 280, 180, 40, 40);
		buy.bulletPrice = Text("ClipPrice", bp, -200, 100, font);
		buy.count = Text("BuyClips", bp, -200, 60, font);
		buy.coinCount = Text("BuyCoins", bp, -200, 20, font);
		// The GUITexture parts hang under BuyPage, and the NGUI input and button hang under
		// BuyObject. gui holds each as its own field.
		Transform bo = (gui.buyObject = Make("BuyObject", r)).transform;
		buy.buyCountInput = Widget<UIInput>("BuyCount", bo);
		Widget<NGUIBtn>("BuyButton", bo);

		Transform sp = (gui.shopPage = Make("ShopPage", r)).transform;
		shop.closeGUITexture = Tex("ShopClose", sp, 340, 180, 40, 40);
		shop.shopCoinCountText = Text("ShopCoins", sp, -200, 100, font);
		shop.shopAdsGetCoinText = Text("ShopAdsText", sp, -200, 60, font);
		Transform so = (gui.shopObject = Make("ShopObject", r)).transform;
		Widget<NGUIBtn>("AdsButton", so);
		// The row's text is the only language-dependent string on the shop page.
		gui.shopZFB = Text("AlipayRow", so, -200, 20, font, zh ? "2 支付宝" : "2 Alipay").gameObject;
		gui.shopZFBBtn = Widget<NGUIBtn>("PayButton", so).gameObject;

		Transform pp = (gui.playPropertyPage = Make("SettingPage", r)).transform;
		property.closeGUITexture = Tex("SettingClose", pp, 340, 180, 40, 40);
		property.addG = Tex("AddEnemy", pp, 100, 60, 40, 40);
		property.reduceG = Tex("ReduceEnemy", pp, -100, 60, 40, 40);
		property.znText = Text("Intelligence", pp, -300, 0, font);
		property.znSentive = Text("Sensitivity", pp, -300, -80, font);
		Transform po = (gui.playProperty = Make("SettingObject", r)).transform;
		property.gCount = Widget<UILabel>("EnemyCount", po);
		property.znValue = Widget<UISlider>("IntelligenceSlider", po);
		property.sUISlider = Widget<UISlider>("SensitivitySlider", po);

		Transform a = (gui.aboutObject = Make("AboutScreen", r)).transform;
		about.closeGUITexture = Tex("AboutClose", a, 340, 180, 40, 40);
		Text("AboutText", a, -300, 100, font, zh ? "关于" : "About");

		gui.gameDesc = Make("GameDesc", r);
		var desc = gui.gameDesc.AddComponent<MyGUIText>();
		desc.pixelOffset = new Vector2(200, 100);
		desc.text = "Game description";

		// The whole tree is built first and then deactivated along with all its children.
		root.SetActiveRecursively(false);
		return root;
	}

	public static void Build()
	{
		// The radar dot is a 6x6 texture at screen centre, shared by every gangster.
		GameObject radarDot = Host.MakePrefab(At(Make("RadarDot"), 0.5f, 0.5f, 0));
		radarDot.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 6, 6);
		var arms = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// Index 0 is "Arm" and index 1 is "ArmFire", and both use the same inset. Every player
			// prefab gets the same array.
			arms[i] = Host.MakePrefab(Make(i == 0 ? "Arm" : "ArmFire"));
			arms[i].AddComponent<GUITexture>().pixelInset = new Rect(300, 140, 200, 200);
		}
		GameObject hitWall = Effect("hitWallEffect"), bleed = Effect("bleedEffect");
		// The array holds one player per gun plus a last one with no gun, 10 in all.
		var weapons = new GameObject[gunNames.Length + 1];
		for (int i = 0; i < weapons.Length; i++)
			weapons[i] = Player(i, arms, hitWall, bleed);
		// The gunless prefab is copied into the scene as the starting player. It is renamed
		// because Unity names copies with "(Clone)".
		var first = (GameObject)UnityEngine.Object.Instantiate(weapons[weapons.Length - 1]);
		first.name = "_Player";
		GameObject police = Make("police");
		police.AddComponent<Animation>();
		police.AddComponent<PoliceAnim>();

		// The map: x from -125 to 0, z from -143 to 0, walled; spawns in the south facing north,
		// enemies' points in a line before them.
		At(Make("WallNorth"), -62, 0, 0).AddComponent<BoxCollider>().size = new Vector3(130, 10, 1);
		// Each north and south wall is 130 wide around x = -62, which covers -127 to 3 and so
		// spans the map's x range.
		At(Make("WallSouth"), -62, 0, -143).AddComponent<BoxCollider>().size = new Vector3(130, 10, 1);
		At(Make("WallEast"), 0, 0, -71).AddComponent<BoxCollider>().size = new Vector3(1, 10, 150);
		At(Make("WallWest"), -125, 0, -71).AddComponent<BoxCollider>().size = new Vector3(1, 10, 150);
		for (int i = 0; i < 3; i++)
			At(Make("PlayerPos" + i, null, "PlayerPos"), -62, 0, -130 + i * 4);
		for (int i = 0; i < 12; i++)
			At(Make("GangstersPoint" + i, null, "GangstersPoint"), -62, 0, -100 + i * 7);

		// The name matters: Activity's UnitySendMessage finds "GameCS" to deliver AddPointsByAds
		// and AddPointsByPay.
		GameObject gameCS = Make("GameCS");
		var adjust = gameCS.AddComponent<AdjustGui>();
		gameCS.AddComponent<GameData>();
		Clips(gameCS.AddComponent<GUISoundController>(), "GUI");
		var game = gameCS.AddComponent<Game>();
		gameCS.AddComponent<GangstersManager>().gangster = Gangster(radarDot).transform;
		gameCS.AddComponent<ShowMessage>();
		gameCS.AddComponent<FPSDisplayScript>();
		gameCS.AddComponent<FingerGestures>();
		gameCS.AddComponent<FingerEvent>();
		game.policeObj = Host.MakePrefab(police);
		game.weapons = weapons;
		adjust.myshFonts = fontSizes.Select(s => new Font { name = "MSYH" + s }).ToArray();
		// Both language trees are built and left inactive.
		adjust.gameGuiZh = Gui(true);
		adjust.gameGuiEn = Gui(false);
		// With no parent, the player's radar marker is a top-level 6x6 texture at screen centre.
		game.leiDaDianGuiTexture = Tex("RadarPlayer", null, 0, 0, 6, 6);
		game.leiDaDianPlayer = game.leiDaDianGuiTexture.gameObject;

	}
}
