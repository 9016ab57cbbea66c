// Stand-in for the in-app store (billing). No store is reached: every purchase answers unpaid half a second later;
// only a test's own call may make purchases paid.
using System.Collections;
using UnityEngine;

public class MilitaryPurchaser : MonoBehaviour
{
	public const string kBundleStarter200Gems = "bundle_starter_200_gems";
	public const string kBundleSuperPack500Gems = "bundle_super_500_gems";
	public const string kBundleMegaPack1000Gems = "bundle_mega_1000_gems";
	public const string kBundleSuperMegaPack3000Gems = "bundle_supermega_3000_gems";
	public const string kBundleJumboPack10000Gems = "bundle_jumbo_10000_gems";

	/// <summary> Set only by a test: purchases are paid. </summary>
	public static bool paidForTest;

	/// <summary> Starts the purchase and returns true; the callback object hears of it on a later frame. </summary>
	public bool BuyGemsProduct(string productId, GameObject callbackObject)
	{
		StartCoroutine(Answer(productId, callbackObject));
		return true;
	}

	IEnumerator Answer(string productId, GameObject callbackObject)
	{
		float answerAt = Time.realtimeSinceStartup + 0.5f;
		while(Time.realtimeSinceStartup < answerAt)
			yield return null;
		if(paidForTest)
			callbackObject.SendMessage("purchasedGems", int.Parse(productId.Split('_')[2]));
		else
			callbackObject.SendMessage("failedPurchase", "No store here: " + productId + " was not paid");
	}

	public void RestorePurchases() => Debug.Log("No store here: nothing to restore");

	public void ShowToast(string text) => Debug.Log("Toast: " + text);
}
