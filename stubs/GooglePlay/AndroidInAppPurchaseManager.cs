// Stands in for the Android native plug-in's billing client (AndroidInAppPurchaseManager): nothing
// is ever bought through it here, so Consume only logs the item it was asked to use up.
using UnityEngine;

public class AndroidInAppPurchaseManager
{
	public static readonly AndroidInAppPurchaseManager Client = new AndroidInAppPurchaseManager();

	public void Consume(string sku)
	{
		Debug.Log("AndroidInAppPurchaseManager.Consume: " + sku);
	}
}
