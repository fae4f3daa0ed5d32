// Stand-in for the ad service, which can't be had here: the methods that UI_Manager and GameManager
// call. It shows no ads.
public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();

	public void nativeDestroyAll() { }
	public void nativeaddLarge() { }
	public void nativeaddLargeleft() { }
	public void ShowInterstitial() { }
	public void ShowBannerAtTopLeft() { }
	public void ShowBannerAtTopright() { }
	public void HideBanner() { }
	public void Game_Pause_Ads() { }
	public void Level_Fail_Ads() { }
	public void Level_Complete_Ads() { }
	public void ShowAppLovin() { }
}
