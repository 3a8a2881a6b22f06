// Stand-in for the game's Android activity and the services it opens (ad networks, the store's rating
// page, the offer wall, Alipay), written for this project from its callers (src/U3dCallAndroid.cs);
// this machine has neither the Android host nor those services. AndroidJavaObject hands it the calls
// made on UnityPlayer.currentActivity.
using System;
using System.Globalization;
using UnityEngine;

namespace StandIn
{
	public static class Activity
	{
		internal const string ClassName = "com.unity3d.player.UnityPlayerActivity";

		// The package name the app is installed under, set by the host.
		public static string installedPackage;

		// The device's language, two letters (Java's Locale.getLanguage()); the host may override it.
		public static string language = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

		// Nothing is credited unless a test sets it; each is used once.
		static int? payment, offerPoints;

		// For tests: the next Alipay page opened pays this many coins.
		public static void SetPayment(int coins) { payment = coins; }

		// For tests: the next offer wall opened earns this many points.
		public static void SetOfferPoints(int points) { offerPoints = points; }

		internal static object Call(string methodName, object[] args)
		{
			if (args.Length != 0)
				throw new InvalidOperationException("Activity." + methodName + " takes no arguments");
			switch (methodName) {
			case "getPackageName":
				return installedPackage;
			case "getLanguage":
				return language;
			case "showPopAd":
				Console.WriteLine("android: pop ad");
				return null;
			case "showAirAndLeadAds":
				Console.WriteLine("android: air and lead ads");
				return null;
			case "showRateDlg":
				Console.WriteLine("android: rate dialog");
				return null;
			case "showRateDlgFromBtn":
				Console.WriteLine("android: rating page");
				return null;
			case "showOffer":
				Console.WriteLine("android: offer wall");
				if (offerPoints != null) {
					int points = offerPoints.Value;
					offerPoints = null;
					UnitySendMessage("GameCS", "AddPointsByAds", points.ToString(CultureInfo.InvariantCulture));
				}
				return null;
			case "openAlipay":
				Console.WriteLine("android: alipay");
				if (payment != null) {
					int coins = payment.Value;
					payment = null;
					UnitySendMessage("GameCS", "AddPointsByPay", coins.ToString(CultureInfo.InvariantCulture));
				}
				return null;
			default:
				throw new InvalidOperationException("Activity has no method " + methodName);
			}
		}

		// As UnityPlayer.UnitySendMessage: the named scene object receives the message with a string.
		static void UnitySendMessage(string objectName, string methodName, string message)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null)
				Console.Error.WriteLine("SendMessage: object " + objectName + " not found!");
			else
				go.SendMessage(methodName, message);
		}
	}
}
