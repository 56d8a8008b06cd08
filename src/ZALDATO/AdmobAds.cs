/*
 * Keeps one ad manager alive across scene loads. At start it requests a bottom banner, an
 * interstitial and a rewarded video, and it exposes public methods that show them. Start builds
 * one shared request for the banner and interstitial loads, while the rewarded video builds fresh
 * requests of its own. The interstitial and rewarded video reload from their closed handlers, and
 * every show method checks IsLoaded first, doing nothing when no ad is ready. The numbered methods
 * repeat the bodies of the unnumbered ones.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;
namespace ZALDATO{
public class AdmobAds : MonoBehaviour
{
    public string bannerID = "ca-app-pub-0000000000000000/0000000000";
    public string adUnitId = "ca-app-pub-0000000000000000/1111111111";
	public string videoId = "ca-app-pub-3940256099942544/5224354917";

	public Text txtDisplay;
    public static AdmobAds instance_;
    public InterstitialAd interstitial;
	public BannerView bannerView;
	/// <summary>
	/// Set once in Start and reused by RequestInterstitial on every reload after a close.
	/// </summary>
	static AdRequest request;

	private RewardBasedVideoAd rewardBasedVideo;

	/// <summary>
	/// The first instance claims instance_ and survives scene loads, and any later copy destroys
	/// its GameObject, so each scene can hold one without duplicating ads.
	/// </summary>
	void Awake ()
	{
		if (instance_ == null) {
			instance_ = this;
			DontDestroyOnLoad (this);
		} else {
			if (instance_ != this)
				Destroy (this.gameObject);
		}
	}
	void Start () {
		
		// Must come first, because the banner and interstitial loads below read this request.
		request = GetAd ();
		RequestBanner1 ();
		RequestInterstitial ();
		RequestVideo();
	}
	/// <summary>
	/// bannerView is created in Start, so calling this earlier finds it null.
	/// </summary>
	public void ShowBanner(bool canShow){
		if (canShow) {
			bannerView.Show ();
		}else
			bannerView.Hide ();
	}
	public void CallShowVideo(){
		if (rewardBasedVideo.IsLoaded ()) {
			rewardBasedVideo.Show ();
		} 
	}
	public void ShowInterestitial(){
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
	}
    void RequestInterstitial()
    {
        // A new InterstitialAd is built on every call, and the closed handler is attached to that
        // new object.
        interstitial = new InterstitialAd(adUnitId);
		
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }
    private void HandleInterstitialClosed(object sender, System.EventArgs e)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
        // Loads a replacement after each close, so the next show call can find a loaded ad.
        RequestInterstitial();
    }
    void RequestBanner1()
	{
		// Create a 320x50 banner at the bottom of the screen.
		bannerView = new BannerView(bannerID, AdSize.Banner, AdPosition.Bottom);
		// Load a banner ad.
		bannerView.LoadAd(request);
		// Hidden right after loading, so the banner stays off screen until a show method receives
		// true.
		bannerView.Hide ();
	}
	private void RequestVideo()
	{
		// This local hides the field of the same name, which holds the interstitial id.
		string adUnitId = videoId;

		// Get singleton reward based video ad reference.
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the rewarded video ad with the request.
		this.rewardBasedVideo.LoadAd(request, adUnitId);

		// Handlers are attached only here, and RequestVideo runs once from Start, so the
		// closed-handler reload adds no duplicate subscriptions.
		this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
		this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;

	}
	private void HandleRewardBasedVideoClosed(object sender, System.EventArgs e)
	{
		// Load the next rewarded video so later Show calls find a loaded ad.
		this.rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), videoId);

	}
	/// <summary>
	/// For example, amount 10 and type coins display as "User rewarded with: 10 ---- coins".
	/// txtDisplay must be assigned, or the last line throws.
	/// </summary>
	private void HandleRewardBasedVideoRewarded(object sender, Reward e)
	{
		string type = e.Type;
		double amount = e.Amount;
		MonoBehaviour.print("User rewarded with: " + amount+" "+  type); 
		txtDisplay.text  = "User rewarded with: " + amount +" ---- "+  type;
	}

	/// <summary>
	/// Builds a request with no extra settings.
	/// </summary>
	private AdRequest GetAd()
	{
		return new AdRequest.Builder().Build();
	}
	/// <summary>
	/// Each of the seven numbered versions does the same as ShowInterestitial.
	/// </summary>
	public void ShowInterstitial1()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
	}
	public void ShowInterstitial2()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
	}
	public void ShowInterstitial3()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
	}
    public void ShowInterstitial4()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
    public void ShowInterstitial5()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
	public void ShowInterstitial6()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
	}
	public void ShowInterstitial7()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
	}
	/// <summary>
	/// Each of the seven numbered versions does the same as CallShowVideo.
	/// </summary>
	public void ShowRewardedVideo1()
	{
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
	}
	public void ShowRewardedVideo2()
	{
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
	}
	public void ShowRewardedVideo3()
	{
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
	}
	public void ShowRewardedVideo4()
	{
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
	}
	public void ShowRewardedVideo5()
	{
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
	}
	public void ShowRewardedVideo6()
	{
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
	}
	public void ShowRewardedVideo7()
	{
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
	}
	/// <summary>
	/// Each of the seven numbered versions does the same as ShowBanner.
	/// </summary>
	public void SetBannerVisible1 (bool canShow) {
		if (canShow)
		{
			bannerView.Show();
		} else
		bannerView.Hide();
	}
	public void SetBannerVisible2 (bool canShow) {
		if (canShow)
		{
			bannerView.Show();
		} else
		bannerView.Hide();
	}
	public void SetBannerVisible3 (bool canShow) {
		if (canShow)
		{
			bannerView.Show();
		} else
		bannerView.Hide();
	}
	public void SetBannerVisible4 (bool canShow) {
		if (canShow)
		{
			bannerView.Show();
		} else
		bannerView.Hide();
	}
	public void SetBannerVisible5 (bool canShow) {
		if (canShow)
		{
			bannerView.Show();
		} else
		bannerView.Hide();
	}
	public void SetBannerVisible6 (bool canShow) {
		if (canShow)
		{
			bannerView.Show();
		} else
		bannerView.Hide();
	}
	public void SetBannerVisible7 (bool canShow) {
		if (canShow)
		{
			bannerView.Show();
		} else
		bannerView.Hide();
	}
}
}
