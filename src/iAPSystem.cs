using UnityEngine;

/// <summary>
/// In-app purchases, on the main camera. A paid unlock-all purchase sets the "isAllUnlocked" pref.
/// </summary>
public class iAPSystem : MonoBehaviour {
	public void BuyProductID(string productId) {
		if (Store.Buy(productId) && productId == globalScript.unlockAlliAP)
			PlayerPrefs.SetInt("isAllUnlocked", 1);
	}
}
