/*
 * Callback interfaces for ad and permission events. An implementer gets one call per lifecycle
 * step, such as loaded, shown, finished or closed. RewardedBtn implements the rewarded set and
 * registers itself with the ad library.
 */
namespace AppodealAds.Unity.Common {

	public interface IBannerAdListener {
		void onBannerLoaded(bool isPrecache);
		void onBannerFailedToLoad();
		void onBannerShown();
		void onBannerClicked();
	}

	public interface IInterstitialAdListener {
		void onInterstitialLoaded(bool isPrecache);
		void onInterstitialFailedToLoad();
		void onInterstitialShown();
		void onInterstitialClosed();
		void onInterstitialClicked();
	}

	public interface INonSkippableVideoAdListener {
		void onNonSkippableVideoLoaded();
		void onNonSkippableVideoFailedToLoad();
		void onNonSkippableVideoShown();
		void onNonSkippableVideoFinished();
		void onNonSkippableVideoClosed(bool finished);
	}

	public interface IPermissionGrantedListener {
		void writeExternalStorageResponse(int result);
		void accessCoarseLocationResponse(int result);
	}

	public interface IRewardedVideoAdListener {
		void onRewardedVideoLoaded();
		void onRewardedVideoFailedToLoad();
		void onRewardedVideoShown();
		/// <summary>
		/// RewardedBtn ignores amount and name and always grants its own fixed bonus.
		/// </summary>
		void onRewardedVideoFinished(int amount, string name);
		void onRewardedVideoClosed(bool finished);
	}
}
