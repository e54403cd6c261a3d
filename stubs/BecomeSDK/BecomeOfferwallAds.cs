// Stands in for the Become ad SDK's offer wall (BecomeOfferwallAds): showing the wall here stands
// for the user finishing one offer, which pays RewardPoint through Event_OfferwallSuccess.
using System;
using UnityEngine;

public class BecomeOfferwallAds
{
	private static BecomeOfferwallAds _instance;
	public static BecomeOfferwallAds Instance { get { return _instance ?? (_instance = new BecomeOfferwallAds()); } }

	public static event Action<int> Event_OfferwallSuccess;

	public int RewardPoint = 100;

	public void ShowOfferwall4()
	{
		Debug.Log("BecomeOfferwallAds: offer finished, reward " + RewardPoint);
		if (Event_OfferwallSuccess != null)
			Event_OfferwallSuccess(RewardPoint);
	}
}
