/*
 * Turns UI choices into calls on ad, social and analytics services and into scene loads. Start
 * subscribes two logging handlers to the reward and bonus events of ZALDATOScripts.THIS and
 * OnDisable removes them. Update copies the shared string ZALDATOKeyID.textDisplay into txtDisplay
 * on every frame. CallDropDownAction and each Run...MenuAction method switch on the same
 * dropdown's selected index, 0 to 14, and differ only in the calls a few indices make, so one
 * index can do different things depending on which method a control invokes. The Load methods and
 * CallNextScene each start an asynchronous load of build index 0 or 1.
 */
using UnityEngine;
using UnityEngine.UI;

using ZALDATO;
using Firebase.Analytics;

/// <summary>
/// Test screen that maps the selected index of one dropdown to ad, social and analytics calls.
/// Every action goes through the singletons ZALDATOScripts.THIS and FBLogin, so those must exist
/// before any handler runs.
/// </summary>
public class DemoEx : MonoBehaviour {
	/// <summary>
	/// Update and cases 7 and 8 of every dropdown method write to this label, so it must be
	/// assigned before the component first updates, or each frame throws.
	/// </summary>
	public Text txtDisplay;
	public Dropdown dropDownMenu;
	/// <summary>
	/// gCanvasMoreGame is handed to ZALDATOScripts.THIS in cases 11 and 14 before the singleton's
	/// call. gBanner is toggled directly by cases 12 and 13 without going through the singleton.
	/// </summary>
	public GameObject gCanvasMoreGame,gBanner;
	public GameObject[] gIcons;
	//CALLBACK
	void Start ()
	{
		// Start runs once per component, so this subscription happens a single time and needs the
		// singleton to exist by then. RewardGranted takes a parameterless handler and
		// BonusReceived takes one that receives a Bonus.
		ZALDATOScripts.THIS.RewardGranted += ActiveUserEarn;
		ZALDATOScripts.THIS.BonusReceived += EarnCoin;

	}
	void OnDisable(){
		// Removes the handlers added in Start so the singleton's events stop calling into this
		// component once it is disabled. Start does not run again on re-enable, so the handlers
		// stay removed after a disable and enable cycle.
		ZALDATOScripts.THIS.RewardGranted -= ActiveUserEarn;
		ZALDATOScripts.THIS.BonusReceived -= EarnCoin;
	}
	void Update ()
	{
		// This runs every frame, so it overwrites anything a dropdown case writes to txtDisplay
		// (cases 7 and 8) on the next frame. A value written there stays visible for only one
		// frame unless ZALDATOKeyID.textDisplay changes to match.
		txtDisplay.text = ZALDATOKeyID.textDisplay;
	}
	/// <summary>
	/// Handler for RewardGranted. Its only effect is an error-level log entry, which makes each
	/// firing of the reward event stand out in the console.
	/// </summary>
	private void ActiveUserEarn()
	{
		Debug.LogError("Add coin/diamond for user here");
	}
	/// <summary>
	/// Handler for BonusReceived, which logs the bonus key and value. For example, a Bonus with key
	/// coin and value 50 logs ---ZALDATO Earn---: coin vs 50.
	/// </summary>
	private void EarnCoin(Bonus bonus)
	{
		Debug.LogError("---ZALDATO Earn---: "+bonus.key + " vs "+bonus.value);
	}

	/// <summary>
	/// Starts loading build index 1 asynchronously, and the current scene keeps running until that
	/// load completes. LoadFirstLevel, LoadLevelOne, LoadGameScene, LoadPlayScene and LoadNextLevel
	/// do the same.
	/// </summary>
	public void CallNextScene(){
		Application.LoadLevelAsync(1);
	}

	/// <summary>
	/// Reference layout for the other dropdown methods. Index 0 and 7 show the banner, 2 and 8 call
	/// ShowInterstitial, 3 calls ShowVideoReward, and 4 to 6 and 9 go to FBLogin. Index 10 calls
	/// ShowUnityInterstitial, 11 ShowMoreGame, 12 and 13 show and hide gBanner, and 14
	/// ShowMyInterstitial.
	/// </summary>
	public void CallDropDownAction ()
    {
		string dropText = dropDownMenu.captionText.text;
		// Dropdown.value is the zero-based position of the chosen option, so the cases follow the
		// order of the options configured on dropDownMenu.
		switch (dropDownMenu.value)
		{
		case 0:
			{
				ZALDATOScripts.THIS.ShowBanner ();
				// The view-item event is logged with no parameters after ShowBanner returns. It
				// records the selection of index 0, not a confirmed banner display.
				FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventViewItem);
				break;
			}
		case 1:
			{
				// This method only hides the banner at index 1, while every other dropdown method
				// calls DestroyAds at this index.
				ZALDATOScripts.THIS.HideBanner ();
				Debug.LogError ("Hidebanner");
				break;
			}
		case 2:
			{
				ZALDATOScripts.THIS.ShowInterstitial ();
				break;
			}
		case 3:
			{
				ZALDATOScripts.THIS.ShowVideoReward ();
				break;
			}
		case 4:
			{
				// Only case 4 goes through the instance returned by GetInstace, so it depends on
				// that instance existing. Cases 5, 6 and 9 call FBLogin statically.
				FBLogin.GetInstace().PromptForFBLogin (null);
				break;
			}
		case 5:
			{
				FBLogin.ShareFeedFB ();
				break;
			}
		case 6:
			{
				FBLogin.CallFBInviteFriend ();
				break;
			}
		case 7:
			{
				ZALDATOScripts.THIS.ShowBanner ();
				// Concatenating with string.Empty converts the field to text through ToString and
				// gives an empty string when it is null. A null fbAdView therefore shows as a
				// blank label instead of throwing. It is read right after ShowBanner returns, so
				// it reflects the field at that moment.
				txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbAdView;
				break;
			}
		case 8:
			{
				ZALDATOScripts.THIS.ShowInterstitial ();
				// Uses the same pattern for fbInterstitialAd, which is read immediately after
				// ShowInterstitial returns.
				txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbInterstitialAd;
				break;
			}
		case 9:
			{
				FBLogin.CallLogAppEvent ();
				break;
			}
		case 10:
			{
				ZALDATOScripts.THIS.ShowUnityInterstitial ();
				break;
			}
		case 11:
			{
				// The canvas is stored on the singleton before ShowMoreGame, so the call can use
				// this screen's object. The assignment stays on the singleton afterwards and keeps
				// pointing here until something assigns it again.
				ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame ;
				ZALDATOScripts.THIS.ShowMoreGame ();
				break;
			}
		case 12:
			{
				// Toggles the scene object directly, so this never reaches the ad services.
				gBanner.SetActive(true);
				break;
			}
		case 13:
			{
				gBanner.SetActive(false);
				break;
			}
		case 14:
			{
				ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
				ZALDATOScripts.THIS.ShowMyInterstitial();
				break;
			}
			
		// Indices with no case, such as 15 if more options are added to the dropdown, fall through
		// to here and do nothing.
		default:
			{
				break;
			}
		}
	}
    /// <summary>
    /// Starts an asynchronous load of build index 0, and LoadMenuScene is identical.
    /// </summary>
    public void LoadMainMenu()
    {
        Application.LoadLevelAsync(0);
    }

    public void LoadMenuScene()
    {
        Application.LoadLevelAsync(0);
    }
    public void LoadFirstLevel()
    {
        Application.LoadLevelAsync(1);
    }
    public void LoadLevelOne()
    {
        Application.LoadLevelAsync(1);
    }
    public void LoadGameScene()
    {
        Application.LoadLevelAsync(1);
    }
    /// <summary>
    /// Same dropdown layout as CallDropDownAction, with these differences: case 1 calls DestroyAds,
    /// case 2 calls ShowInterstitial, case 9 calls FBLogin.LogLevelEvent, case 10 calls ShowVideoReward,
    /// and both 12 and 13 deactivate gBanner.
    /// </summary>
    public void RunForceUpdateMenuAction()
    {
        string dropText = dropDownMenu.captionText.text;
        switch (dropDownMenu.value)
        {
		case 0:
		{
				ZALDATOScripts.THIS.ShowBanner ();
				FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventViewItem);
				break;
		}
		case 1:
        {
                ZALDATOScripts.THIS.DestroyAds();
                Debug.LogError("forceUpdate");
                break;
        }
		case 2:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			break;
		}
		case 3:
		{
			ZALDATOScripts.THIS.ShowVideoReward ();
			break;
		}
		case 4:
        {
                FBLogin.GetInstace().PromptForFBLogin(null);
                break;
        }
		case 5:
		{
			FBLogin.ShareFeedFB ();
			break;
		}
		case 6:
		{
			FBLogin.CallFBInviteFriend ();
			break;
		}
		case 7:
		{
			ZALDATOScripts.THIS.ShowBanner ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbAdView;
			break;
		}
		case 8:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbInterstitialAd;
			break;
		}
		case 9:
		{
                FBLogin.LogLevelEvent();
                break;
		}
		case 10:
		{
			ZALDATOScripts.THIS.ShowVideoReward ();
			break;
		}
            case 11:
                {
                    ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
                    ZALDATOScripts.THIS.ShowMoreGame();

                    break;
                }
            case 12:
                {
                    // Index 12 does the same as 13 here, so no index in this method activates
                    // gBanner.
                    gBanner.SetActive(false);
                    break;
                }
		case 13:
		{
			gBanner.SetActive(false);
			break;
		}
		case 14:
		{
			ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
			ZALDATOScripts.THIS.ShowMyInterstitial();
			break;
		}


            default:
                {
                    break;
                }
        }
    }
    string jSonValue = "jSonValue";
    /// <summary>
    /// Same layout, with these differences: case 1 calls DestroyAds, both 12 and 13 activate
    /// gBanner, and case 14 calls HideMenuPanel instead of showing an interstitial.
    /// </summary>
    public void RunParseMenuAction()
    {
        string dropText = dropDownMenu.captionText.text;
        switch (dropDownMenu.value)
        {
		case 0:
		{
				ZALDATOScripts.THIS.ShowBanner ();
				FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventViewItem);
				break;
		}
		case 1:
		{
			ZALDATOScripts.THIS.DestroyAds ();
			Debug.LogError("Unable to parse ");
			break;
		}
		case 2:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			break;
		}
		case 3:
		{
			ZALDATOScripts.THIS.ShowVideoReward ();
			break;
		}
		case 4:
        {
                FBLogin.GetInstace().PromptForFBLogin(null);
                break;
        }
		case 5:
		{
			FBLogin.ShareFeedFB ();
			break;
		}
		case 6:
		{
			FBLogin.CallFBInviteFriend ();
			break;
		}
		case 7:
		{
			ZALDATOScripts.THIS.ShowBanner ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbAdView;
			break;
		}
		case 8:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbInterstitialAd;
			break;
		}
		case 9:
		{
                // Index 9 calls LogLevelEvent here. Index 10 below calls ShowVideoReward, the same
                // as index 3, instead of ShowUnityInterstitial.
                FBLogin.LogLevelEvent();
                break;
		}
		case 10:
		{
			ZALDATOScripts.THIS.ShowVideoReward ();
			break;
		}
            case 11:
                {
                    ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
                    ZALDATOScripts.THIS.ShowMoreGame();

                    break;
                }
            case 12:
                {
                    gBanner.SetActive(true);
                    break;
                }
		case 13:
		{
			gBanner.SetActive(true);
			break;
		}
		case 14:
		{
			ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
			ZALDATOScripts.THIS.HideMenuPanel();
			break;
		}
		
            default:
                {
                    break;
                }
        }
    }
    public void LoadPlayScene()
    {
        Application.LoadLevelAsync(1);
    }
    /// <summary>
    /// Same layout, with these differences: case 1 calls DestroyAds, case 11 opens
    /// ShowMenuPanel instead of ShowMoreGame, and case 14 calls HideMenuPanel.
    /// </summary>
    public void RunFormatMenuAction()
    {
        string dropText = dropDownMenu.captionText.text;
        switch (dropDownMenu.value)
        {
		case 0:
		{
				ZALDATOScripts.THIS.ShowBanner ();
				FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventViewItem);
				break;
		}
		case 1:
        {
                ZALDATOScripts.THIS.DestroyAds ();
                // Debug.LogError does not apply format strings, so the text {0:P0} is logged
                // literally.
                Debug.LogError("{0:P0}");
                break;
        }
		case 2:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			break;
		}
		case 3:
		{
			ZALDATOScripts.THIS.ShowVideoReward ();
			break;
		}
		case 4:
        {
                FBLogin.GetInstace().PromptForFBLogin(null);
                break;
        }
		case 5:
		{
			FBLogin.ShareFeedFB ();
			break;
		}
		case 6:
		{
			FBLogin.CallFBInviteFriend ();
			break;
		}
		case 7:
		{
			ZALDATOScripts.THIS.ShowBanner ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbAdView;
			break;
		}
		case 8:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbInterstitialAd;
			break;
		}
		case 9:
		{
                // Index 9 calls LogLevelEvent, as in RunForceUpdateMenuAction, rather than
                // CallLogAppEvent.
                FBLogin.LogLevelEvent();
                break;
		}
		case 10:
		{
			ZALDATOScripts.THIS.ShowUnityInterstitial ();
			break;
		}
            case 11:
                {
                    ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
                    ZALDATOScripts.THIS.ShowMenuPanel();

                    break;
                }
            case 12:
                {
                    gBanner.SetActive(true);
                    break;
                }
		case 13:
		{
			gBanner.SetActive(false);
			break;
		}
		case 14:
		{
			ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
			ZALDATOScripts.THIS.HideMenuPanel();
			break;
		}
            default:
                {
                    break;
                }
        }
    }
    /// <summary>
    /// Same layout, with these differences: case 1 calls DestroyAds, case 9 calls
    /// FBLogin.LogAnalyticsEvent, case 11 calls ShowMenuPanel, and both 12 and 13 activate gBanner.
    /// </summary>
    public void RunInterstitialMenuAction()
    {
        string dropText = dropDownMenu.captionText.text;
        switch (dropDownMenu.value)
        {
		case 0:
		{
				ZALDATOScripts.THIS.ShowBanner ();
				FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventViewItem);
				break;
		}
		case 1:
        {
                ZALDATOScripts.THIS.DestroyAds();
                Debug.LogError("12");
                break;
        }
		case 2:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			break;
		}
		case 3:
		{
			ZALDATOScripts.THIS.ShowVideoReward ();
			break;
		}
		case 4:
        {
                FBLogin.GetInstace().PromptForFBLogin(null);
                break;
        }
		case 5:
		{
			FBLogin.ShareFeedFB ();
			break;
		}
		case 6:
		{
			FBLogin.CallFBInviteFriend ();
			break;
		}
		case 7:
		{
			ZALDATOScripts.THIS.ShowBanner ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbAdView;
			break;
		}
		case 8:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbInterstitialAd;
			break;
		}
		case 9:
		{
                FBLogin.LogAnalyticsEvent();
                break;
		}
		case 10:
		{
			// Index 10 repeats index 3 here and shows a rewarded video rather than calling
			// ShowUnityInterstitial.
			ZALDATOScripts.THIS.ShowVideoReward ();
			break;
		}
            case 11:
                {
                    ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
                    ZALDATOScripts.THIS.ShowMenuPanel();

                    break;
                }
            case 12:
                {
                    gBanner.SetActive(true);
                    break;
                }
		case 13:
		{
			gBanner.SetActive(true);
			break;
		}
		case 14:
		{
			ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
			ZALDATOScripts.THIS.ShowMyInterstitial();
			break;
		}
            default:
                {
                    break;
                }
        }
    }
    
    /// <summary>
    /// Same layout as CallDropDownAction, except that index 1 calls DestroyAds, 11 calls
    /// ShowMenuPanel, 12 and 13 both activate gBanner, and 14 calls HideMenuPanel. Index 9 keeps
    /// CallLogAppEvent and index 10 keeps ShowUnityInterstitial.
    /// </summary>
    public void RunGetInstanceMenuAction()
    {
        string dropText = dropDownMenu.captionText.text;
        switch (dropDownMenu.value)
        {
		case 0:
		{
				ZALDATOScripts.THIS.ShowBanner ();
				FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventViewItem);
				break;
		}
		case 1:
		{
                ZALDATOScripts.THIS.DestroyAds();
			    Debug.LogError("getInstance");
                break;
		}
		case 2:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			break;
		}
		case 3:
		{
			ZALDATOScripts.THIS.ShowVideoReward ();
			break;
		}
		case 4:
        {
                FBLogin.GetInstace().PromptForFBLogin(null);
                break;
        }
		case 5:
		{
			FBLogin.ShareFeedFB ();
			break;
		}
		case 6:
		{
			FBLogin.CallFBInviteFriend ();
			break;
		}
		case 7:
		{
			ZALDATOScripts.THIS.ShowBanner ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbAdView;
			break;
		}
		case 8:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbInterstitialAd;
			break;
		}
		case 9:
        {
                FBLogin.CallLogAppEvent();
                break;
        }
		case 10:
		{
			ZALDATOScripts.THIS.ShowUnityInterstitial ();
			break;
		}
            case 11:
                {
                    ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
                    ZALDATOScripts.THIS.ShowMenuPanel();

                    break;
                }
            case 12:
                {
                    gBanner.SetActive(true);
                    break;
                }
		case 13:
		{
			gBanner.SetActive(true);
			break;
		}
		case 14:
		{
			ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
			ZALDATOScripts.THIS.HideMenuPanel();
			break;
		}
            default:
                {
                    break;
                }
        }
    }
    /// <summary>
    /// Same layout, with these differences: case 1 calls DestroyAds, and case 8 calls
    /// ShowInterstitial before reading fbInterstitialAd.
    /// </summary>
    public void RunPlayerMenuAction()
    {
        string dropText = dropDownMenu.captionText.text;
        switch (dropDownMenu.value)
        {
		case 0:
		{
				ZALDATOScripts.THIS.ShowBanner ();
				FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventViewItem);
				break;
		}
		case 1:
        {
                ZALDATOScripts.THIS.DestroyAds ();
			    Debug.LogError("Player");
                break;
        }
		case 2:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			break;
		}
		case 3:
		{
			ZALDATOScripts.THIS.ShowVideoReward ();
			break;
		}
		case 4:
        {
                FBLogin.GetInstace().PromptForFBLogin(null);
                break;
        }
		case 5:
		{
			FBLogin.ShareFeedFB ();
			break;
		}
		case 6:
		{
			FBLogin.CallFBInviteFriend ();
			break;
		}
		case 7:
		{
			ZALDATOScripts.THIS.ShowBanner ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbAdView;
			break;
		}
		case 8:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbInterstitialAd;
			break;
		}
		case 9:
		{
                // Index 9 calls LogAnalyticsEvent, and index 10 below calls ShowVideoReward, so
                // indices 3 and 10 do the same here.
                FBLogin.LogAnalyticsEvent();
                break;
		}
		case 10:
		{
			ZALDATOScripts.THIS.ShowVideoReward ();
			break;
		}
            case 11:
                {
                    ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
                    ZALDATOScripts.THIS.ShowMoreGame();

                    break;
                }
            case 12:
                {
                    gBanner.SetActive(true);
                    break;
                }
		case 13:
		{
			// Both 12 and 13 activate gBanner, so no index in this method hides it.
			gBanner.SetActive(true);
			break;
		}
		case 14:
		{
			ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
			ZALDATOScripts.THIS.ShowMyInterstitial();
			break;
		}
            default:
                {
                    break;
                }
        }
    }
    /// <summary>
    /// Same layout, with these differences: case 3 calls ShowVideoReward, case 9 calls
    /// FBLogin.LogCustomEvent, case 11 calls ShowMoreGame, and case 14 calls HideMenuPanel.
    /// </summary>
    public void RunWordMazeMenuAction()
    {
        string dropText = dropDownMenu.captionText.text;
        switch (dropDownMenu.value)
        {
		case 0:
		{
			ZALDATOScripts.THIS.ShowBanner ();
			FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventViewItem);
			break;
		}
		case 1:
		{
			// Index 1 destroys ads instead of hiding the banner, as in every dropdown method
			// except CallDropDownAction.
			ZALDATOScripts.THIS.DestroyAds ();
			Debug.LogError ("WORD-O-MAZE");
			break;
		}
		case 2:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			break;
		}
		case 3:
		{
			ZALDATOScripts.THIS.ShowVideoReward ();
			break;
		}
		case 4:
		{
			FBLogin.GetInstace().PromptForFBLogin (null);
			break;
		}
		case 5:
		{
			FBLogin.ShareFeedFB ();
			break;
		}
		case 6:
		{
			FBLogin.CallFBInviteFriend ();
			break;
		}
		case 7:
		{
			ZALDATOScripts.THIS.ShowBanner ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbAdView;
			break;
		}
		case 8:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbInterstitialAd;
			break;
		}
		case 9:
		{
			FBLogin.LogCustomEvent ();
			break;
		}
		case 10:
		{
			ZALDATOScripts.THIS.ShowUnityInterstitial ();
			break;
		}
		case 11:
		{
			ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
			ZALDATOScripts.THIS.ShowMoreGame ();
			break;
		}
		case 12:
		{
			gBanner.SetActive (true);
			break;
		}
		case 13:
		{
			// Index 13 activates gBanner like 12, so nothing in this method hides it.
			gBanner.SetActive (true);
			break;
		}
		case 14:
		{
			ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
			ZALDATOScripts.THIS.HideMenuPanel ();
			break;
		}
		default:
		{
			break;
		}
        }
    }
    /// <summary>
    /// Same layout, with these differences: cases 2 and 8 call ShowInterstitial, and case 3 calls
    /// ShowVideoReward.
    /// </summary>
    public void RunCurrentActivityMenuAction()
    {
        string dropText = dropDownMenu.captionText.text;
        switch (dropDownMenu.value)
        {
		case 0:
		{
			ZALDATOScripts.THIS.ShowBanner ();
			FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventViewItem);
			break;
		}
		case 1:
		{
			ZALDATOScripts.THIS.DestroyAds ();
			Debug.LogError ("currentActivity");
			break;
		}
		case 2:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			break;
		}
		case 3:
		{
			ZALDATOScripts.THIS.ShowVideoReward ();
			break;
		}
		case 4:
		{
			FBLogin.GetInstace().PromptForFBLogin (null);
			break;
		}
		case 5:
		{
			FBLogin.ShareFeedFB ();
			break;
		}
		case 6:
		{
			FBLogin.CallFBInviteFriend ();
			break;
		}
		case 7:
		{
			ZALDATOScripts.THIS.ShowBanner ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbAdView;
			break;
		}
		case 8:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbInterstitialAd;
			break;
		}
		case 9:
		{
			// Index 9 calls LogAnalyticsEvent. Apart from that and DestroyAds at index 1, this
			// method matches CallDropDownAction index for index.
			FBLogin.LogAnalyticsEvent ();
			break;
		}
		case 10:
		{
			ZALDATOScripts.THIS.ShowUnityInterstitial ();
			break;
		}
		case 11:
		{
			ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
			ZALDATOScripts.THIS.ShowMoreGame ();
			break;
		}
		case 12:
		{
			gBanner.SetActive (true);
			break;
		}
		case 13:
		{
			gBanner.SetActive (false);
			break;
		}
		case 14:
		{
			ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
			ZALDATOScripts.THIS.ShowMyInterstitial ();
			break;
		}
		default:
		{
			break;
		}
        }
    }
    /// <summary>
    /// Same layout, with these differences: case 1 calls DestroyAds, case 9 calls
    /// FBLogin.LogLevelEvent, and case 11 calls ShowMoreGame.
    /// </summary>
    public void RunAccountMenuAction()
    {
        string dropText = dropDownMenu.captionText.text;
        switch (dropDownMenu.value)
        {
		case 0:
		{
			ZALDATOScripts.THIS.ShowBanner ();
			FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventViewItem);
			break;
		}
		case 1:
		{
			ZALDATOScripts.THIS.DestroyAds ();
			Debug.LogError ("getCurrentAccountName");
			break;
		}
		case 2:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			break;
		}
		case 3:
		{
			ZALDATOScripts.THIS.ShowVideoReward ();
			break;
		}
		case 4:
		{
			FBLogin.GetInstace().PromptForFBLogin (null);
			break;
		}
		case 5:
		{
			FBLogin.ShareFeedFB ();
			break;
		}
		case 6:
		{
			FBLogin.CallFBInviteFriend ();
			break;
		}
		case 7:
		{
			ZALDATOScripts.THIS.ShowBanner ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbAdView;
			break;
		}
		case 8:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbInterstitialAd;
			break;
		}
		case 9:
		{
			FBLogin.LogLevelEvent ();
			break;
		}
		case 10:
		{
			// Index 10 keeps ShowUnityInterstitial here, while RunForceUpdateMenuAction, which
			// shares the LogLevelEvent call at index 9, uses ShowVideoReward.
			ZALDATOScripts.THIS.ShowUnityInterstitial ();
			break;
		}
		case 11:
		{
			ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
			ZALDATOScripts.THIS.ShowMoreGame ();
			break;
		}
		case 12:
		{
			gBanner.SetActive (true);
			break;
		}
		case 13:
		{
			gBanner.SetActive (false);
			break;
		}
		case 14:
		{
			ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
			ZALDATOScripts.THIS.ShowMyInterstitial ();
			break;
		}
		default:
		{
			break;
		}
        }
    }
    /// <summary>
    /// Same layout, with these differences: case 1 calls DestroyAds, case 3 calls
    /// ShowVideoReward, and case 11 calls ShowMoreGame.
    /// </summary>
    public void RunConnectionMenuAction()
    {
        string dropText = dropDownMenu.captionText.text;
        switch (dropDownMenu.value)
        {
		case 0:
		{
			ZALDATOScripts.THIS.ShowBanner ();
			FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventViewItem);
			break;
		}
		case 1:
		{
			ZALDATOScripts.THIS.DestroyAds ();
			Debug.LogError ("(Lcom/google/android/gms/common/api/GoogleApiClient$OnConnectionFailedListener;)Z");
			break;
		}
		case 2:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			break;
		}
		case 3:
		{
			ZALDATOScripts.THIS.ShowVideoReward ();
			break;
		}
		case 4:
		{
			FBLogin.GetInstace().PromptForFBLogin (null);
			break;
		}
		case 5:
		{
			FBLogin.ShareFeedFB ();
			break;
		}
		case 6:
		{
			FBLogin.CallFBInviteFriend ();
			break;
		}
		case 7:
		{
			ZALDATOScripts.THIS.ShowBanner ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbAdView;
			break;
		}
		case 8:
		{
			ZALDATOScripts.THIS.ShowInterstitial ();
			txtDisplay.text = string.Empty + ZALDATOScripts.THIS.fbInterstitialAd;
			break;
		}
		case 9:
		{
			// Index 9 calls LogAnalyticsEvent, and index 10 below calls ShowVideoReward like index
			// 3. Indices 11 to 14 match CallDropDownAction.
			FBLogin.LogAnalyticsEvent ();
			break;
		}
		case 10:
		{
			ZALDATOScripts.THIS.ShowVideoReward ();
			break;
		}
		case 11:
		{
			ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
			ZALDATOScripts.THIS.ShowMoreGame ();
			break;
		}
		case 12:
		{
			gBanner.SetActive (true);
			break;
		}
		case 13:
		{
			gBanner.SetActive (false);
			break;
		}
		case 14:
		{
			ZALDATOScripts.THIS.gCanvasMoreGame = gCanvasMoreGame;
			ZALDATOScripts.THIS.ShowMyInterstitial ();
			break;
		}
		default:
		{
			break;
		}
        }
    }
    /// <summary>
    /// Another asynchronous load of build index 1, identical to CallNextScene.
    /// </summary>
    public void LoadNextLevel()
    {
        Application.LoadLevelAsync(1);
    }

}
