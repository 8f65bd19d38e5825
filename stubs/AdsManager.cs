// Stand-in for the ad service (not a real ad SDK): banner, icon, wall and interstitial calls print
// what they would show; a video is always ready, and playing it reports the finished video to the game.
using UnityEngine;

public class AdsManager
{
	public static AdsManager instance = new AdsManager();

	public enum eBannerPosition { BOTTOM }
	public enum eIconPosition { BOTTOM }
	public enum BannerNum { AD_PLACEMENT1 = 1 }
	public enum IconNum { REVIEW = 1 }

	public void ctrlShowBanner(eBannerPosition position, bool show) { Debug.Log("Ads: banner " + position + (show ? " shown" : " hidden")); }
	public void ctrlShowBanner(int placement, bool show) { Debug.Log("Ads: banner " + placement + (show ? " shown" : " hidden")); }
	public void ctrlShowIcon(eIconPosition position, bool show) { Debug.Log("Ads: icon " + position + (show ? " shown" : " hidden")); }
	public void ctrlShowIcon(int icon, bool show) { Debug.Log("Ads: icon " + icon + (show ? " shown" : " hidden")); }
	public void ctrlShowWall() { Debug.Log("Ads: wall shown"); }
	public void ctrlShowInters(bool show, float wait) { Debug.Log("Ads: interstitial " + (show ? "shown" : "hidden")); }
	public bool chkShowVideo() { return true; }
	public void ctrlShowVideo(int placement)
	{
		Debug.Log("Ads: video " + placement + " played");
		GameMng.instance.cMLooked();
	}
}
