// Stand-in for the Appodeal ad network: a rewarded video counts as loaded once a listener is set,
// and showing it plays through the listener's callbacks.
using System;

namespace AppodealAds.Unity.Api {
	public static class Appodeal {
		public const int REWARDED_VIDEO = 128;
		static object _listener;

		// The listener is the game's IRewardedVideoAdListener, called by its member names.
		public static void setRewardedVideoCallbacks(object listener) { _listener = listener; }
		public static bool isLoaded(int adTypes) { return _listener != null; }
		public static void show(int adTypes) {
			dynamic listener = _listener;
			Console.WriteLine("[ad] rewarded video");
			listener.onRewardedVideoShown();
			listener.onRewardedVideoFinished(1, "reward");
			listener.onRewardedVideoClosed(true);
		}
	}
}
