// The campaign map as the Menu scene lays it out (in place of the scene file): node and gift spots, unlock areas, the map view on the map
// canvas, the level panel's buttons, and the objects the menu tutorial raises.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using static SceneWiring;

static class CampaignMap
{
    /// <summary>Scene values no code or data gives: how many node and gift spots the map has, and the prefabs it instantiates.</summary>
    public static SceneTable.Entry WithCampaignMap(this SceneTable.Entry e)
    {
        SceneTable.MarkPrefab("TutController.obj_Tut_Eff");
        return e.Set("MapSceneController.levelPositions", 5).Set("MapSceneController.giftPositions", 3)   // one node per stage
            .Set("MapSceneController.levelNormalPrefab", "Prefabs/Map/LevelNormal").Set("MapSceneController.levelBossPrefab", "Prefabs/Map/LevelBoss")
            .Set("MapSceneController.giftPrefab", "Prefabs/Map/WinGift").Set("TutController.obj_Tut_Eff", "Prefabs/Map/TutEff")
            .Then(Wire);
    }

    static void Wire()
    {
        var map = Object.FindObjectOfType<MapSceneController>();
        var menu = Object.FindObjectOfType<MenuSceneController>();
        if (map != null)
        {
            // Nodes left to right, rising and falling; the gift spots below them.
            for (int i = 0; i < map.levelPositions.Length; i++) map.levelPositions[i].localPosition = new Vector3(160 * i, i % 2 == 0 ? 0 : 120, 0);
            for (int i = 0; i < map.giftPositions.Length; i++) map.giftPositions[i].localPosition = new Vector3(480 * i + 80, -100, 0);
            // The boss zone of each five stages, hidden until its boss stage is reached.
            for (int id = 4; id < map.levelPositions.Length; id += 5)
            {
                var area = new GameObject("UnlockArea" + id);
                area.transform.SetParent(map.transform, false);
                area.SetActive(false);
                map.unlockAreaDict[id] = area;
            }
            // The level panel sits on the level canvas, which opens on a stage; a slot's buy button opens the booster shop, closed at start.
            var shop = map.preItemShopPanel.gameObject;
            shop.SetActive(false);
            Button(Child(shop.transform, "closeButton"), () => shop.SetActive(false));
            LevelPanelButtons(map.levelPanel, map.levelCanvas, item => { map.OpenPreItemShop(item); shop.SetActive(true); });
            if (menu != null)
            {
                menu.popups.Insert(0, shop);   // the back key closes the booster shop first
                // The map canvas opens from the campaign button (or QuickGoToScreen(Map)); its view refreshes the map each time.
                menu.mapCanvas.gameObject.SetActive(false);
                menu.mapCanvas.gameObject.AddComponent<MapView>().sceneController = map;
                Button(Child(menu.transform, "campaignButton"), () => menu.QuickGoToScreen(ScreenType.Map, true));
            }
        }
        // The menu tutorial points at the scene's own buttons and panels (the step each tap advances is on the button too);
        // every object it raises above its shade carries a Canvas.
        var tut = SceneTutorial();
        var gifts = Object.FindObjectOfType<DailyGiftPanel>();
        if (tut != null && gifts != null)
        {
            tut.trs_parentDailyGiftItem_1 = gifts.itemList.transform;
            tut.btn_CollectDailyGift = gifts.collectButton.gameObject;
            gifts.collectButton.onClick.AddListener(tut.Btn_Collect_DailyGift);
            Button(tut.btn_DaiGif, tut.Btn_DailyGift);
            Button(tut.btn_CloseDailyGift, tut.Btn_CloseDailyGift);
        }
        if (tut != null && map != null)
        {
            var panel = map.levelPanel;
            tut.obj_PlaneThumb = map.planeThumb.gameObject;
            tut.obj_Level_1 = map.levelPositions[0].gameObject;
            tut.obj_PanelMission = panel.gameObject;
            tut.obj_Item_Support = panel.supportPreItem.gameObject; tut.obj_Item_Health = panel.healthPreItem.gameObject;
            tut.obj_Item_Ammo = panel.ammoPreItem.gameObject; tut.obj_Item_Skill = panel.skillPreItem.gameObject;
            tut.btn_Easy = panel.easyButton.gameObject;
            tut.btn_Play_Game = panel.playButton.gameObject;
            tut.btn_Campaign = GameObject.Find("campaignButton");
            panel.easyButton.GetComponent<Button>().onClick.AddListener(tut.Btn_Easy);
            panel.playButton.onClick.AddListener(tut.Btn_Play_Game);
            tut.btn_Campaign?.GetComponent<Button>().onClick.AddListener(tut.Btn_Campaign);
            // The support slot's own button; the other slots' buy button (no stock on a first run) or stock button.
            Button(panel.supportPreItem.gameObject, tut.Btn_Item_Support);
            BoosterStep(panel.healthPreItem, tut.Btn_Item_Health); BoosterStep(panel.ammoPreItem, tut.Btn_Item_Ammo); BoosterStep(panel.skillPreItem, tut.Btn_Item_Skill);
        }
        // After the first run: the map's back button, then the Menu's plane shop button (the upgrade tab), the shop's upgrade and close buttons.
        var planes = menu?.planeShopCanvas.GetComponentInChildren<ShopSceneController>(true);
        if (tut != null && planes != null)
        {
            tut.obj_shadowPanel.transform.SetParent(menu.transform, false);   // the shade is the Menu's, gone with it (the controller stays)
            var mapCanvas = menu.mapCanvas;
            tut.btn_BackMap.transform.SetParent(mapCanvas.transform, false);
            Button(tut.btn_BackMap, mapCanvas.Hide);
            Button(tut.btn_BackMap, tut.Btn_BackMap);
            tut.obj_Upgrade = menu.transform.Find("planeShopButton").gameObject;
            Button(tut.obj_Upgrade, tut.Btn_TapToUpgrade);
            Button(tut.obj_Upgrade, tut.Btn_TaptoUpg);
            tut.btn_Upgrade = planes.upgradeButton.gameObject;
            Button(tut.btn_Upgrade, tut.Btn_Upgrade);
            Button(menu.planeShopCanvas.transform.Find("closeButton").gameObject, tut.Btn_ExitUpg);
        }
        if (tut != null)
            foreach (var f in typeof(TutController).GetFields())
                if (f.GetValue(tut) is GameObject g && g != tut.obj_Tut_Eff && g.GetComponent<Canvas>() == null) g.AddComponent<Canvas>();
    }

    /// <summary>This Menu's own TutController: the one of an earlier Menu load stays (DontDestroyOnLoad), its scene objects gone.</summary>
    public static TutController SceneTutorial() =>
        Object.FindObjectsOfType<TutController>().FirstOrDefault(t => t.gameObject.scene == SceneManager.GetActiveScene());

    static void BoosterStep(GameItem slot, UnityEngine.Events.UnityAction step)
    {
        var c = slot.GetComponent<PreItemController>();
        c.buyButton.onClick.AddListener(step);
        c.stockButton.onClick.AddListener(step);
    }
}
