using UnityEngine;

/// <summary>
/// State the scenes share, and the full-screen ad.
/// </summary>
public class globalScript {
	public static GameObject currentGumball;
	public static string gumballState;
	public static string mixState;

	// null: each kitchen uses its default ingredients.
	public static string objectChosen;
	// "": the default machine.
	public static string gumMachineChosen = "";

	public static string unlockAlliAP = "unlock_all";
	public static string moreGamesMarketURL = "market://search?q=kids+games";

	public static void showFullScreenAd() {
		AdNetwork.ShowInterstitial();
	}
}
