// Tests that run the game's code inside the test process: the event hub, and coins credited back
// by the Android side, which only a test's own call may set.
using System;
using System.IO;
using StandIn;
using Xunit;

/// <summary>
/// Parallel runs are turned off because J11 swaps the process-wide Console.Out and sets static
/// values on Activity, and the messenger tests register listeners through static calls; tests
/// running at once would read each other's output or listeners.
/// </summary>
[CollectionDefinition("in-process", DisableParallelization = true)]
public class InProcess { }

[Collection("in-process")]
public class InProcessTests
{
	[Fact]
	public void J11_CoinsPaidOrEarnedComeBackThroughGame()
	{
		// An activation saved 11 hours back (11 * 3600000 ms) is the case in which the Chinese
		// shop shows its Alipay row, as the shop test in JobTests checks.
		string data = Play.Saved(Play.NewData(), "activationTime:long:" + (Play.Now() - 11 * 3600000L), "GetCoins:long:" + Play.Now());
		var output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			Activity.SetPayment(50);
			Activity.SetOfferPoints(2);
			Program.Run(new[] { "--data", data, "--lang", "zh" }, new StringReader("tap Shop\nclick PayButton\nshow\nclick AdsButton\nshow\n"));
		} finally {
			Console.SetOut(console);
		}
		string[] screens = Play.Screens(output.ToString());
		Assert.Contains("gui: 获得50金币.", screens[0]);
		// The total is traced as 50 coins from the payment plus 40 from the 2 offer points, 50 +
		// 40 = 90, which must also be saved in the prefs.
		Assert.Contains("text ShopCoins: 90", screens[1]);
		Assert.Contains("gui: 获得40金币.", screens[1]);
		Assert.Contains("coinCount:int:90", Play.Prefs(data));
	}

	[Fact]
	public void J19_ListenersByNameAndArityBroadcastAndRemove()
	{
		int calls = 0;
		Callback<int> add = n => calls += n;
		Messenger<int>.AddListener("test.add", add);
		Messenger<int>.Broadcast("test.add", 2);
		Messenger<int>.Broadcast("test.add", 3);
		Messenger<int>.RemoveListener("test.add", add);
		Messenger<int>.Broadcast("test.add", 4);
		// Only the broadcasts of 2 and 3 reach the listener, 2 + 3 = 5; the 4 sent after removal
		// is not counted.
		Assert.Equal(5, calls);
		// A broadcast with no listener must not throw in the default mode.
		Messenger.Broadcast("test.nobody");
	}

	[Fact]
	public void J19_WrongSignaturesAndRequiredListenersThrow()
	{
		Callback zero = () => { };
		Messenger.AddListener("test.zero", zero);
		// Once a name has a zero-argument listener, a listener or broadcast with another arity
		// under that name throws, and removing from a name that has no listener throws too.
		Assert.Throws<MessengerInternal.ListenerException>(() => Messenger<int>.AddListener("test.zero", n => { }));
		Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger<string>.Broadcast("test.zero", "x"));
		Assert.Throws<MessengerInternal.ListenerException>(() => Messenger.RemoveListener("test.none", zero));
		// REQUIRE_LISTENER passes while the listener is registered and throws once it is removed.
		Messenger.Broadcast("test.zero", MessengerMode.REQUIRE_LISTENER);
		Messenger.RemoveListener("test.zero", zero);
		Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger.Broadcast("test.zero", MessengerMode.REQUIRE_LISTENER));
	}
}
