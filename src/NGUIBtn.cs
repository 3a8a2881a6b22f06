using UnityEngine;

public class NGUIBtn : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Sends a click as an event chosen by the object's name. Renaming the object silently stops
	/// its event.
	/// </summary>
	void OnClick() {
		if (gameObject.name == "BuyButton") {
			Messenger.Broadcast("clickBuyBtn");
		} else if (gameObject.name=="AdsButton") {
			Messenger.Broadcast("clickAdsBtn");
		} else if (gameObject.name=="PayButton") {
			Messenger.Broadcast("clickPayBtn");
		}
	}
}
