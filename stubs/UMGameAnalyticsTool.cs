// Stand-in for Umeng's Unity bridge (UMGameAnalyticsLibForAndroid): it takes the agent class that
// the analytics calls then go to.
using UnityEngine;

namespace UMGameAnalyticsLibForAndroid
{
	public static class UMGameAnalyticsTool
	{
		internal static AndroidJavaClass Agent { get; private set; }

		public static void Init(AndroidJavaClass agent)
		{
			Agent = agent;
		}
	}
}
