// The game's bridge to its Android activity, written for this project from its callers.
using UnityEngine;

/// <summary>
/// Calls from the scripts to their Android activity: the package check, the device's language, ads,
/// the rating dialog, the offer wall and Alipay.
/// </summary>
public class U3dCallAndroid {
	/// <summary>
	/// Rate dialogs and ads shown so far; Game.showAdsOrRateDlg picks the next one by it.
	/// </summary>
	public static int showCount=0;
	
	/// <summary>
	/// The activity Unity runs the game in.
	/// </summary>
	private static AndroidJavaObject currentActivity() {
		AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		return jc.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	/// <summary>
	/// True when the app is installed under the package name it ships with.
	/// </summary>
	public static bool isValidPackage() {
		return currentActivity().Call<string>("getPackageName")==GameData.packageName;
	}
	
	/// <summary>
	/// True when the device's language is Chinese.
	/// </summary>
	public static bool isZh() {
		return currentActivity().Call<string>("getLanguage")=="zh";
	}
	
	public static void showPopAd() {
		showCount++;
		currentActivity().Call("showPopAd");
	}
	
	public static void showAirAndLeadAds() {
		showCount++;
		currentActivity().Call("showAirAndLeadAds");
	}
	
	public static void showRateDlg() {
		showCount++;
		currentActivity().Call("showRateDlg");
	}
	
	/// <summary>
	/// The menu's rate button: opens the store's rating page.
	/// </summary>
	public static void showRateDlgFromBtn() {
		showCount++;
		currentActivity().Call("showRateDlgFromBtn");
	}
	
	/// <summary>
	/// The offer wall; points earned come back as GameCS's AddPointsByAds.
	/// </summary>
	public static void showOffer() {
		currentActivity().Call("showOffer");
	}
	
	/// <summary>
	/// The Alipay page; coins paid come back as GameCS's AddPointsByPay.
	/// </summary>
	public static void openAlipay() {
		currentActivity().Call("openAlipay");
	}
}
