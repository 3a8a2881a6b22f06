// One short test a job of the game, each played from the start as a player would.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Each test passes a semicolon-separated script of steps (tap, hold, drag, key, type, click,
/// slide, wait, show) to Play and checks the printed screens, sounds, Android calls and saved
/// prefs; Play.Screens gives the shown screens in order.
/// </summary>
public class JobTests
{
	/// <summary>
	/// The part is escaped so characters such as "(" count literally; matches do not overlap, so
	/// "aa" counts once in "aaa".
	/// </summary>
	static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

	[Fact]
	public void J01_LaunchStoresDefaultsScalesTheGuiAndFollowsTheLanguage()
	{
		string data = Play.NewData();
		// 1600x960 is twice the stub's default 800x480 screen in each direction, and the PlayBg
		// rectangle asserted is the one drawn at that size.
		string[] screens = Play.Screens(Play.Run(data, "show; tap AboutBg; show", "--screen 1600x960 --lang zh"));
		Assert.Contains("texture PlayBg (600, 600, 400, 100)", screens[0]);
		Assert.Contains("text AboutText: 关于", screens[1]);
		// A first launch is expected to store the defaults, 0 coins and 4 enemies.
		Assert.Contains("coinCount:int:0", Play.Prefs(data));
		Assert.Contains("gangsterCount:int:4", Play.Prefs(data));
		Assert.Contains("text AboutText: About", Play.Fresh("tap AboutBg; show"));
	}

	[Fact]
	public void J02_PlayStartsARoundWithEnemiesAndTheFirstLaunchDescription()
	{
		string[] screens = Play.Screens(Play.Fresh("tap PlayBg; wait 1; show; wait 15; show"));
		Assert.Contains("texture FireButton", screens[0]);
		Assert.DoesNotContain("texture PlayBg", screens[0]);
		// Four radar dots, one per enemy of the default gangsterCount of 4.
		Assert.Equal(4, Count(screens[0], "texture RadarDot"));
		Assert.Contains("texture RadarPlayer (76,", screens[0]);
		Assert.Contains("gui: Game description", screens[0]);
		// The first-launch description is expected to be gone after 15 more seconds.
		Assert.DoesNotContain("gui: Game description", screens[1]);
	}

	[Fact]
	public void J03_MoveWithJoystickOrKeysTurnByDraggingSquat()
	{
		// The radar x stays at 76, the same as at the start in J02, after this hold.
		string still = Play.Screens(Play.Fresh("tap PlayBg; wait 1.5; hold 80 135 1; show"))[0];
		Assert.Contains("texture RadarPlayer (76,", still);
		string turned = Play.Fresh("tap PlayBg; wait 1.5; drag 500 240 700 240 0.3; hold 80 135 1; tap squat; show");
		// The pattern accepts radar x from 60 to 74, so after the drag the same hold must move the
		// player off 76.
		Assert.Matches("texture RadarPlayer \\((6\\d|7[0-4]),", turned);
		Assert.Contains("sound: GUI/footStepClips", turned);
		Assert.Contains("texture upright", turned);
		Assert.DoesNotContain("texture squat", turned);
		string keys = Play.Fresh("tap PlayBg; wait 1.5; key a 1; show", "--platform desktop");
		// On desktop, holding a for 1 second must put the radar x between 80 and 99.
		Assert.Matches("texture RadarPlayer \\((8\\d|9\\d),", keys);
		string pitched = Play.Fresh("tap PlayBg; wait 1.5; drag 600 0 600 480 0.3; drag 400 0 800 480 0.3; key a 3; show", "--platform desktop");
		// After the two drags, 3 seconds of a must end with the radar x between 80 and 84.
		Assert.Matches("texture RadarPlayer \\(8[0-4],", pitched);
	}

	[Fact]
	public void J04_ShootCountsDownDamagesEnemiesAndReloadSpendsAClip()
	{
		string[] screens = Play.Screens(Play.Fresh("tap PlayBg; wait 2; hold FireButton 0.5; show; tap Reload; wait 1.5; show"));
		// Half a second of fire takes 30 bullets down to 26 and earns 20 coins.
		Assert.Contains("text Bullets: 26", screens[0]);
		Assert.Contains("text Coins: 20", screens[0]);
		Assert.Contains("text Bullets: 30", screens[1]);
		// Reloading refills 30 bullets and spends one of the 5 clips that J08 shows at the start,
		// leaving 4.
		Assert.Contains("text Clips: 4", screens[1]);
	}

	[Fact]
	public void J05_EnemiesFightHitAndDie()
	{
		string output = Play.Fresh("tap PlayBg; wait 5; show; hold FireButton 0.5; show");
		string[] screens = Play.Screens(output);
		Assert.Contains("sound: gangster/Ak47Shoot", output);
		Assert.Contains("sound: GUI/dieClips", output);
		// After 5 seconds the enemies must have hit the player, so the life slider is no longer
		// full.
		Assert.DoesNotContain("slider Life: 1.00", screens[0]);
		// One kill leaves 3 of the 4 radar dots.
		Assert.Equal(3, Count(screens[1], "texture RadarDot"));
		Assert.Contains("text Coins: 20", screens[1]);
	}

	[Fact]
	public void J06_TheLastKillWinsAndTheNextRoundFollows()
	{
		string output = Play.Fresh("tap PlayBg; wait 2; hold FireButton 3; show; wait 6; show");
		string[] screens = Play.Screens(output);
		Assert.Contains("gui: Counter Strike Win.", screens[0]);
		Assert.Equal(0, Count(screens[0], "texture RadarDot"));
		// Six seconds after the win a new round has all 4 enemies again.
		Assert.Equal(4, Count(screens[1], "texture RadarDot"));
		Assert.Contains("android: air and lead ads", output);
	}

	[Fact]
	public void J07_LeavingTheMapLosesAndTheNextRoundFollows()
	{
		// Walking back with s for 4 seconds on desktop leaves the map, which must lose the round
		// with life at 0.
		string output = Play.Fresh("tap PlayBg; wait 1.5; key s 4; show; wait 7; show", "--platform desktop");
		string[] screens = Play.Screens(output);
		Assert.Contains("gui: Terrorists Win.", screens[0]);
		Assert.Contains("slider Life: 0.00", screens[0]);
		Assert.DoesNotContain("texture ArmFire", screens[0]);
		Assert.Equal(4, Count(screens[1], "texture RadarDot"));
		Assert.Contains("texture Arm", screens[1]);
		Assert.Contains("android: air and lead ads", output);
	}

	[Fact]
	public void J08_HudBackButtonAndGameInfo()
	{
		string[] screens = Play.Screens(Play.Fresh("tap PlayBg; wait 16; tap GameInfo; show; tap GameInfo; show; tap Back; show"));
		Assert.Contains("text Bullets: 30", screens[0]);
		Assert.Contains("text Clips: 5", screens[0]);
		Assert.Contains("gui: Game description", screens[0]);
		// GameInfo toggles the description: the first tap shows it, the second hides it.
		Assert.DoesNotContain("gui: Game description", screens[1]);
		Assert.Contains("texture PlayBg", screens[2]);
		Assert.DoesNotContain("texture RadarDot", screens[2]);
	}

	[Fact]
	public void J09_WeaponsScreenPagesPickAndBuy()
	{
		string data = Play.NewData();
		// Picking a gun on the weapons screen returns to the menu, which is why screens[2] shows
		// PlayBg.
		string[] screens = Play.Screens(Play.Run(data, "tap WeaponsBg; show; tap Next; show; tap Prev; tap DESERTEAGLE; show; tap WeaponsBg; tap BuyAK47; show"));
		Assert.Contains("texture DESERTEAGLE", screens[0]);
		Assert.Contains("text ClipsMP5: 3", screens[1]);
		Assert.Contains("label Page: 2", screens[1]);
		Assert.DoesNotContain("texture DESERTEAGLE", screens[1]);
		Assert.Contains("texture PlayBg", screens[2]);
		Assert.Contains("curSelectedGun:int:0", Play.Prefs(data));
		Assert.Contains("text ClipPrice: AK47 Clip Price: 100 Coins.", screens[3]);
		string inPlay = Play.Fresh("tap PlayBg; wait 1.5; tap WeaponsRect; tap DESERTEAGLE; wait 1.5; hold FireButton 0.5; show");
		Assert.Contains("sound: deagle/Shoot", inPlay);
		// The Desert Eagle is expected to have 14 bullets left after half a second of fire.
		Assert.Contains("text Bullets: 14", inPlay);
	}

	[Fact]
	public void J10_BuyClipsWithCoins()
	{
		string data = Play.Saved(Play.NewData(), "coinCount:int:1000");
		// From 1000 coins, 2 clips at 100 each cost 200, leaving 800 coins and 5 + 2 = 7 clips;
		// "x" and -1 are rejected; 9 clips cost 900, more than the 800 left; 21474837 * 100 =
		// 2147483700 is over int.MaxValue 2147483647 and must be refused as not a number with
		// coins and clips unchanged.
		string[] screens = Play.Screens(Play.Run(data, "tap WeaponsBg; tap BuyAK47; type BuyCount 2; click BuyButton; show; type BuyCount x; click BuyButton; show; type BuyCount -1; click BuyButton; show; type BuyCount 9; click BuyButton; show; type BuyCount 21474837; click BuyButton; show; tap BuyShop; show; tap ShopClose; tap BuyClose; show"));
		Assert.Contains("text BuyCoins: 800", screens[0]);
		Assert.Contains("text BuyClips: 7", screens[0]);
		Assert.Contains("gui: Purchase Successfully, / Consumed 200 coins.", screens[0]);
		Assert.Contains("gui: Please enter a number!", screens[1]);
		Assert.Contains("gui: Please enter a number!", screens[2]);
		Assert.Contains("gui: Coins is not enough.  / Please Go to shop to buy.", screens[3]);
		Assert.Contains("text BuyClips: 7", screens[3]);
		Assert.Contains("gui: Please enter a number!", screens[4]);
		Assert.Contains("text BuyCoins: 800", screens[4]);
		Assert.Contains("text BuyClips: 7", screens[4]);
		Assert.Contains("text ShopCoins: 800", screens[5]);
		Assert.Contains("texture DESERTEAGLE", screens[6]);
		Assert.Contains("coinCount:int:800", Play.Prefs(data));
		Assert.Contains("AK47:int:7", Play.Prefs(data));
	}

	[Fact]
	public void J11_ShopOpensAdsAndAlipayOnlyInChineseAfterActivation()
	{
		string english = Play.Fresh("tap Shop; show; click AdsButton; click PayButton; tap ShopClose; show");
		Assert.Contains("text ShopAdsText: Click Ads to get coins(one click get 20 coins)", english);
		Assert.Contains("android: air and lead ads", english);
		Assert.DoesNotContain("android: alipay", english);
		Assert.DoesNotContain("AlipayRow", english);
		string fresh = Play.Fresh("tap Shop; show", "--lang zh");
		// Chinese alone is not enough: fresh data has no activation time, so no Alipay row.
		Assert.DoesNotContain("AlipayRow", fresh);
		long old = Play.Now() - 11 * 3600000L;
		string data = Play.Saved(Play.NewData(), "activationTime:long:" + old, "GetCoins:long:" + Play.Now());
		string chinese = Play.Run(data, "tap Shop; show; click AdsButton; click PayButton; show", "--lang zh");
		Assert.Contains("text AlipayRow", chinese);
		Assert.Contains("android: offer wall", chinese);
		Assert.Contains("android: alipay", chinese);
		// No coins are credited in this run, unlike J11 in InProcessTests, where
		// Activity.SetPayment and SetOfferPoints supply them.
		Assert.Contains("text ShopCoins: 0", Play.Screens(chinese)[1]);
	}

	[Fact]
	public void J12_SettingsBoundsAndSaving()
	{
		string data = Play.Saved(Play.NewData(), "gangsterCount:int:10");
		string steps = string.Join("; ", Enumerable.Repeat("tap AddEnemy", 3));
		string[] screens = Play.Screens(Play.Run(data, "tap SettingBg; " + steps + "; show; slide IntelligenceSlider 0.5; slide SensitivitySlider 1; show; tap SettingClose"));
		// Three AddEnemy taps from 10 stop at 11, the upper bound.
		Assert.Contains("label EnemyCount: 11", screens[0]);
		Assert.Contains("text Intelligence: Terrorists intelligent:50", screens[0]);
		Assert.Contains("text Intelligence: Terrorists intelligent:80", screens[1]);
		// Slider positions are not the shown values: IntelligenceSlider at 0.5 must show 80 and
		// store 0.8, SensitivitySlider at 1 must show 44 and store 0.44.
		Assert.Contains("text Sensitivity: Adjust the sliding sensitivity:44", screens[1]);
		string prefs = Play.Prefs(data);
		Assert.Contains("gangsterCount:int:11", prefs);
		Assert.Contains("terroristsIntelligent:float:0.8", prefs);
		Assert.Contains("sensitivityValue:float:0.44", prefs);
		Play.Saved(data, "gangsterCount:int:1");
		Play.Run(data, "tap SettingBg; tap ReduceEnemy; tap ReduceEnemy; tap SettingClose");
		// Two ReduceEnemy taps from 1 stop at 0, the lower bound.
		Assert.Contains("gangsterCount:int:0", Play.Prefs(data));
	}

	[Fact]
	public void J13_AboutOpensAndCloses()
	{
		string[] screens = Play.Screens(Play.Fresh("tap AboutBg; show; tap AboutClose; show"));
		Assert.Contains("texture AboutClose", screens[0]);
		Assert.DoesNotContain("texture AboutClose", screens[1]);
	}

	[Fact]
	public void J14_SoundOffSilencesEverySound()
	{
		string output = Play.Fresh("tap Sound; show; tap PlayBg; wait 2; hold FireButton 1; tap Reload; wait 3");
		Assert.Contains("texture SoundClose", Play.Screens(output)[0]);
		// Exactly one sound line is allowed in the whole run, across shots and reload.
		Assert.Equal(1, Count(output, "sound: "));
	}

	[Fact]
	public void J15_RateEscapeAndExit()
	{
		string output = Play.Fresh("tap Rate; key escape; tap ExitBg; show");
		Assert.Contains("android: rating page", output);
		Assert.Contains("android: air and lead ads", output);
		// Exit quits before the last show, so no screen is printed.
		Assert.Empty(Play.Screens(output));
		// In Chinese, escape on the menu must open the pop ad instead.
		Assert.Contains("android: pop ad", Play.Fresh("key escape", "--lang zh"));
	}

	[Fact]
	public void J16_MessagesShowForSixSecondsBesideTheFpsCounter()
	{
		string data = Play.Saved(Play.NewData());
		string[] screens = Play.Screens(Play.Run(data, "tap WeaponsBg; tap BuyAK47; click BuyButton; show; wait 6.1; show"));
		Assert.Contains("gui: Please enter a number!", screens[0]);
		Assert.DoesNotContain("Please enter a number!", screens[1]);
		// After 6.1 seconds the message is gone and the frame counter, between 29 and 31, is the
		// line left.
		Assert.Matches("gui: (29|30|31)\n", screens[1]);
	}

	[Fact]
	public void J17_SavedDataOutlivesARestart()
	{
		string data = Play.Saved(Play.NewData(), "coinCount:int:500");
		Play.Run(data, "tap WeaponsBg; tap BuyAK47; type BuyCount 1; click BuyButton; tap BuyClose; tap WeaponsClose; tap PlayBg; wait 2; hold FireButton 0.5; tap Back; tap WeaponsBg; tap Next; tap Next; tap M3; tap SettingBg; tap ReduceEnemy; tap SettingClose");
		string[] screens = Play.Screens(Play.Run(data, "tap WeaponsBg; tap BuyAK47; show; tap BuyClose; tap WeaponsClose; tap SettingBg; show"));
		// 420 = 500 - 100 for the clip + 20 earned by firing in play, as in J04; 6 clips = 5 + 1
		// bought, none spent because that run never reloads.
		Assert.Contains("text BuyCoins: 420", screens[0]);
		Assert.Contains("text BuyClips: 6", screens[0]);
		// One ReduceEnemy from the default 4 gives 3, and choosing M3 two pages on is stored as 7.
		Assert.Contains("label EnemyCount: 3", screens[1]);
		Assert.Contains("curSelectedGun:int:7", Play.Prefs(data));
	}

	[Fact]
	public void J18_UnderAnotherPackageNameNoRoundStarts()
	{
		string folder = Play.NewData();
		foreach (string file in Directory.GetFiles(System.AppContext.BaseDirectory))
			if (Regex.IsMatch(Path.GetFileName(file), "^(Example|Game|Stubs)\\.|AndroidManifest"))
				File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
		string manifest = Path.Combine(folder, "AndroidManifest.xml");
		// The built assemblies and the manifest are copied into a new folder and the package name
		// is prefixed with "other.", so the run from that folder must start no round: no radar
		// dots and no arm.
		File.WriteAllText(manifest, File.ReadAllText(manifest).Replace("package=\"", "package=\"other."));
		string output = Play.Run(Play.NewData(), "tap PlayBg; wait 2; show", "", folder);
		Assert.DoesNotContain("texture RadarDot", output);
		Assert.DoesNotContain("texture Arm", output);
	}

	[Fact]
	public void J20_GunEnemyAndInterfaceSounds()
	{
		string output = Play.Fresh("tap PlayBg; wait 5; hold FireButton 0.5; tap Reload; wait 3");
		foreach (string sound in new[] { "GUI/button", "ak47/Ak47boltpull", "ak47/Ak47Shoot", "ak47/Ak47clipout", "ak47/Ak47clipin",
				"GUI/footStepClips", "GUI/painClips", "GUI/dieClips", "gangster/Ak47Shoot" })
			Assert.Contains("sound: " + sound, output);
		// M3 is two pages on; the 4.5-second wait leaves time for the reload to play insertshell.
		string m3 = Play.Fresh("tap WeaponsBg; tap Next; tap Next; tap M3; tap PlayBg; wait 2; hold FireButton 0.2; tap Reload; wait 4.5");
		Assert.Contains("sound: m3/Shoot", m3);
		Assert.Contains("sound: m3/insertshell", m3);
		// AK47 is the clip count key that J10 checks as 7 after buying; saved as 0, firing must
		// play the dry-fire sound.
		string dry = Play.Run(Play.Saved(Play.NewData(), "AK47:int:0"), "tap PlayBg; wait 2; hold FireButton 0.3");
		Assert.Contains("sound: GUI/dryFireClip", dry);
	}
}
