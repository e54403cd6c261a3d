// Stands in for the scene file SceneAdSample: the ad SDK's sample screen (BecomeAdSample), driven through its OnGUI buttons.
using UnityEngine;

public static class SceneAdSample
{
	public static void Build()
	{
		new GameObject("BecomeAdSample").AddComponent<BecomeAdSample>();
	}
}
