// The ad SDK's screens (in place of the scene files): the Menu's cross-promotion tiles, and the SDK's demo screen (the "Ads" scene) with its
// drop-down and buttons. The SDK objects themselves (ZALDATOInitAds, ZALDATOScripts) come from Splash and outlive it.
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using ZALDATO;
using static SceneWiring;

static class AdScreens
{
    /// <summary>The Menu's tiles: the icon strip (IconGameController) on the menu, and the more-games panel (MoreGameController), closed,
    /// opened by the menu's button. Each tile is an Image with its GameItem, hidden until its controller fills it; a tap opens the game's page.</summary>
    public static SceneTable.Entry WithCrossPromotion(this SceneTable.Entry e)
    {
        e.Roots.AddRange(new[] { "IconGameController", "MoreGameController" });
        return e.Set("IconGameController.icons", 2).Set("MoreGameController.icons", 3).Then(() =>
        {
            var more = Object.FindObjectOfType<MoreGameController>();
            foreach (var c in new MonoBehaviour[] { Object.FindObjectOfType<IconGameController>(), more })
                foreach (Transform t in c.transform)
                {
                    t.gameObject.AddComponent<Image>();
                    var item = t.gameObject.AddComponent<ZALDATO.GameItem>();
                    item.adsType = AdConfig.AdFormat.ICON;
                    Button(t.gameObject, item.ClickAdAndOpenUri);
                    t.gameObject.SetActive(false);
                }
            more.gameObject.SetActive(false);
            Button(Child(more.transform, "closeButton"), () => more.gameObject.SetActive(false));
            Button(Child(Object.FindObjectOfType<MenuSceneController>().transform, "moreGameButton"), () => more.gameObject.SetActive(true));
        });
    }

    /// <summary>The demo screen: the drop-down's options are the cases of DemoEx.CallDropDownAction, which runs when an item is chosen;
    /// the next-scene button, and the AdMob and Unity Ads demos' buttons.</summary>
    public static SceneTable.Entry WithAdDemo(this SceneTable.Entry e)
    {
        return e.Set("ZALDATOUnityAds.adsKey", "standin_unity_demo").Then(() =>
        {
            var demo = Object.FindObjectOfType<DemoEx>();
            demo.dropDownMenu.options = Enumerable.Range(0, 15).Select(i => new Dropdown.OptionData("" + i)).ToList();
            demo.dropDownMenu.onValueChanged.AddListener(_ => demo.CallDropDownAction());
            Button(Child(demo.transform, "nextSceneButton"), demo.CallNextScene);
            var admob = Object.FindObjectOfType<AdmobAds>();
            Button(Child(admob.transform, "videoButton"), admob.CallShowVideo);
            Button(Child(admob.transform, "interstitialButton"), admob.ShowInterestitial);
            var unity = Object.FindObjectOfType<ZALDATOUnityAds>();
            Button(Child(unity.transform, "videoButton"), unity.ShowVideo);
        });
    }
}
