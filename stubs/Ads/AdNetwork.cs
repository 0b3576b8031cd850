// Stand-in for the ad network (not rebuilt here): it shows nothing, and counts and prints each
// interstitial asked for.
using System;

public static class AdNetwork {
	public static int interstitialsShown;

	public static void ShowInterstitial() {
		interstitialsShown++;
		Console.WriteLine("ad: interstitial " + interstitialsShown);
	}
}
