// The rules the jobs rest on: the launch timers, the reload rules and the round-end alternation.
using Xunit;

public class RuleTests
{
	/// <summary>
	/// Builds a saved long entry holding the time that many hours ago in milliseconds; for 21 hours
	/// the value is Now minus 75,600,000.
	/// </summary>
	static string Hours(string key, double hours) { return key + ":long:" + (Play.Now() - (long)(hours * 3600000)); }

	[Fact]
	public void BonusComesAfterTwentyHoursInTheDeviceLanguage()
	{
		// Saved also writes coinCount at 0, so 1000 coins afterwards can only come from the bonus.
		string data = Play.Saved(Play.NewData(), Hours("GetCoins", 21));
		string output = Play.Run(data, "show");
		Assert.Contains("gui: Congratulations, reward 1000 coins.", output);
		Assert.Contains("coinCount:int:1000", Play.Prefs(data));
		// A new data folder with a 19-hour-old timestamp is under the twenty-hour mark, so no
		// reward is expected.
		data = Play.Saved(Play.NewData(), Hours("GetCoins", 19));
		Assert.DoesNotContain("Congratulations", Play.Run(data, "show"));
		Assert.Contains("coinCount:int:0", Play.Prefs(data));
	}

	[Fact]
	public void AdWallFlipsAfterFourHours()
	{
		// An empty command list only launches the program; a five-hour-old timestamp must flip
		// curAdWall from 2 to 1.
		string data = Play.Saved(Play.NewData(), Hours("adstime", 5), "curAdWall:int:2");
		Play.Run(data, "");
		Assert.Contains("curAdWall:int:1", Play.Prefs(data));
		Play.Saved(data, Hours("adstime", 5), "curAdWall:int:1");
		Play.Run(data, "");
		Assert.Contains("curAdWall:int:2", Play.Prefs(data));
		// Saved rewrites the whole file, so each launch starts from exactly these entries.
		Play.Saved(data, Hours("adstime", 3), "curAdWall:int:2");
		Play.Run(data, "");
		Assert.Contains("curAdWall:int:2", Play.Prefs(data));
	}

	[Fact]
	public void ReloadIsRefusedWithAFullMagazineAndStartsByItselfWhenEmpty()
	{
		string data = Play.NewData();
		// The first screen follows the refused reload; holding fire empties the magazine, so a
		// reload should start on its own.
		string output = Play.Run(data, "tap PlayBg; wait 2; tap Reload; wait 1.5; show; hold FireButton 4.5; wait 1.5; show");
		string[] screens = Play.Screens(output);
		Assert.Contains("text Bullets: 30", screens[0]);
		Assert.Contains("text Clips: 5", screens[0]);
		// Only the output before the first screen is checked, which covers the refused reload.
		Assert.DoesNotContain("Ak47clipout", output.Substring(0, output.IndexOf("--- screen")));
		Assert.Contains("text Clips: 4", screens[1]);
		Assert.Contains("AK47:int:4", Play.Prefs(data));
	}

	[Fact]
	public void RoundEndsShowAdsThenTheRateDialog()
	{
		string output = Play.Fresh("tap PlayBg; wait 2; hold FireButton 3; wait 8; hold FireButton 5; wait 4");
		Assert.Contains("android: air and lead ads", output);
		Assert.Contains("android: rate dialog", output);
		Assert.True(output.IndexOf("android: air and lead ads") < output.IndexOf("android: rate dialog"));
		// A Chinese-language run should show a pop ad at the round end instead.
		Assert.Contains("android: pop ad", Play.Fresh("tap PlayBg; wait 2; hold FireButton 3; wait 3", "--lang zh"));
	}
}
