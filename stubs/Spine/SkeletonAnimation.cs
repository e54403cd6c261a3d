// Stands in for the Spine runtime's SkeletonAnimation component: only the playback speed is kept.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public float timeScale = 1f;
	}
}
