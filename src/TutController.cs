/*
 * Drives a step-by-step tutorial gated by one saved integer. Each button handler acts only when
 * check_Step_tutorial equals its expected value, then advances the counter and saves it to
 * PlayerPrefs. A target is highlighted by raising its Canvas sortingOrder to 41, just above the
 * shadow panel at 40, while the previous target drops back to a lower order. One instantiated
 * effect object is reparented onto each new target through Set_Poss_obj_Tut_Eff. No handler in
 * this class moves the counter from 12 to 14, and Start resumes a saved tutorial only at step 14.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class TutController : MonoBehaviour
{

    /// <summary>
    /// Static, so every handler and any other script read the same step. It stays 0 until Start
    /// either loads it or sets it to 1.
    /// </summary>
    public static int check_Step_tutorial;
    /// <summary>
    /// Assigned in Awake, so if several instances exist, the last one to wake is the one
    /// referenced.
    /// </summary>
    public static TutController _tutorial;
    public GameObject obj_shadowPanel;
    public GameObject obj_PlaneThumb;
    public GameObject obj_Level_1;
    public GameObject obj_PanelMission;
    public GameObject obj_Item_Support;
    public GameObject obj_Item_Health;
    public GameObject obj_Item_Ammo;
    public GameObject obj_Item_Skill;
    public GameObject obj_Plane_Upgrade;
    public GameObject obj_Upgrade;
    public GameObject obj_PanelInfoUpgrad;
    public GameObject obj_Tut_Eff;
    public GameObject obj_Player1;
    public GameObject obj_Player2;
    public GameObject obj_Player3;
    public GameObject obj_Player4;
    public GameObject obj_Thumb;

    public GameObject btn_DaiGif;
    public GameObject btn_CollectDailyGift;
    public GameObject btn_CloseDailyGift;
    public GameObject btn_Campaign;
    public GameObject btn_Easy;
    public GameObject btn_Play_Game;
    public GameObject btn_BackMap;
    public GameObject btn_Upgrade;

    public Transform trs_parentDailyGiftItem_1;

    /// <summary>
    /// Created only by ShowBtnTut1 or Show_After_mainPlay. Until one of them runs it is null, so
    /// any handler that touches it depends on that call having happened first.
    /// </summary>
    private GameObject tutEffectInstance;

    void Awake()
    {
        _tutorial = this;
    }

    void Start()
    {
        // Keeps this object, the counter and the effect instance alive across scene loads, so the
        // tutorial can carry on from one scene to the next.
        Object.DontDestroyOnLoad(gameObject);
        // Whether the key exists decides between a first run (start at step 1) and resuming a
        // saved step.
        if (PlayerPrefs.HasKey("check_Step_tutorial"))
        {
            check_Step_tutorial = PlayerPrefs.GetInt("check_Step_tutorial");
            // Only a saved value of 14 shows anything. Any other saved step leaves no highlight
            // and no effect instance.
            Show_After_mainPlay();
        }
        else
        {
            EnableObject();
        }
    }

    public void Btn_DailyGift()
    {
        if (check_Step_tutorial == 1)
        {
            btn_DaiGif.GetComponent<Canvas>().sortingOrder = 0;
            btn_CollectDailyGift.GetComponent<Canvas>().sortingOrder = 41;
            Set_Poss_obj_Tut_Eff(btn_CollectDailyGift, 2, 1);
            // The highlight of the first gift item is applied after a delay. The effect has
            // already moved to the collect button by this point.
            StartCoroutine(DailyGiftSortingCoroutine());
            check_Step_tutorial = 2;
            PlayerPrefs.SetInt("check_Step_tutorial", check_Step_tutorial);
        }
    }
    private IEnumerator DailyGiftSortingCoroutine()
    {


        yield return new WaitForSeconds(0.5f);
        // overrideSorting lets the child use its own sortingOrder instead of inheriting its parent
        // canvas's order. GetChild(0) throws if the parent has no child when the delay ends.
        trs_parentDailyGiftItem_1.GetChild(0).gameObject.GetComponent<Canvas>().overrideSorting = true;
        trs_parentDailyGiftItem_1.GetChild(0).gameObject.GetComponent<Canvas>().sortingLayerName = "UI";
        trs_parentDailyGiftItem_1.GetChild(0).gameObject.GetComponent<Canvas>().sortingOrder = 41;
    }

    public void Btn_Collect_DailyGift()
    {
        if (check_Step_tutorial == 2)
        {
            // Returns the gift item and collect button to order 6, below the shadow panel, so only
            // the close button stays lit.
            trs_parentDailyGiftItem_1.GetChild(0).gameObject.GetComponent<Canvas>().sortingOrder = 6;
            btn_CollectDailyGift.GetComponent<Canvas>().sortingOrder = 6;
            btn_CloseDailyGift.GetComponent<Canvas>().sortingOrder = 41;
            Set_Poss_obj_Tut_Eff(btn_CloseDailyGift, 1, 2);
            check_Step_tutorial = 3;
            PlayerPrefs.SetInt("check_Step_tutorial", check_Step_tutorial);
        }
    }
    public void Btn_CloseDailyGift()
    {
        if (check_Step_tutorial == 3)
        {
            btn_CloseDailyGift.GetComponent<Canvas>().sortingOrder = 6;
            btn_Campaign.GetComponent<Canvas>().sortingOrder = 41;

            Set_Poss_obj_Tut_Eff(btn_Campaign, 2, 1);
            // Must come after Set_Poss_obj_Tut_Eff, because that method resets localPosition to
            // zero and would erase this offset.
            tutEffectInstance.transform.localPosition = new Vector3(-180, 280, 0);

            check_Step_tutorial = 4;
            PlayerPrefs.SetInt("check_Step_tutorial", check_Step_tutorial);
        }
    }

    public void Btn_Campaign()
    {
        if (check_Step_tutorial == 4)
        {
            btn_Campaign.GetComponent<Canvas>().sortingOrder = 0;
            obj_PlaneThumb.GetComponent<Canvas>().sortingOrder = 41;
            obj_Level_1.GetComponent<Canvas>().sortingOrder = 41;
            Set_Poss_obj_Tut_Eff(obj_Level_1, 2, 1);
            check_Step_tutorial = 5;
            PlayerPrefs.SetInt("check_Step_tutorial", check_Step_tutorial);
        }
    }

    public void Btn_Level_1()
    {
        if (check_Step_tutorial == 5)
        {
            obj_PlaneThumb.GetComponent<Canvas>().sortingOrder = 3;
            obj_Level_1.GetComponent<Canvas>().sortingOrder = 3;

            btn_Easy.GetComponent<Canvas>().sortingOrder = 41;
            Set_Poss_obj_Tut_Eff(btn_Easy, 1, 2);

            check_Step_tutorial = 6;
            PlayerPrefs.SetInt("check_Step_tutorial", check_Step_tutorial);
        }
    }

    public void Btn_Easy()
    {
        if (check_Step_tutorial == 6)
        {
            btn_Easy.GetComponent<Canvas>().sortingOrder = 17;
            obj_PanelMission.GetComponent<Canvas>().sortingOrder = 41;
            // The effect is hidden while the mission panel is lit for one second.
            tutEffectInstance.SetActive(false);
            // The counter moves to 7 right away, so Btn_Item_Support is accepted even before the
            // coroutine has lit the support item.
            StartCoroutine(PanelMissionCoroutine());


            check_Step_tutorial = 7;
            PlayerPrefs.SetInt("check_Step_tutorial", check_Step_tutorial);
        }
    }
    private IEnumerator PanelMissionCoroutine()
    {

        yield return new WaitForSeconds(1f);
        // After the delay the panel drops to 16, below the shadow, and the effect reappears on the
        // support item.
        obj_PanelMission.GetComponent<Canvas>().sortingOrder = 16;
        obj_Item_Support.GetComponent<Canvas>().sortingOrder = 41;
        tutEffectInstance.SetActive(true);
        Set_Poss_obj_Tut_Eff(obj_Item_Support, 2, 1);
    }
    public void Btn_Item_Support()
    {
        if (check_Step_tutorial == 7)
        {
            obj_Item_Support.GetComponent<Canvas>().sortingOrder = 17;
            obj_Item_Health.GetComponent<Canvas>().sortingOrder = 41;

            Set_Poss_obj_Tut_Eff(obj_Item_Health, 2, 1);
            check_Step_tutorial = 8;
            PlayerPrefs.SetInt("check_Step_tutorial", check_Step_tutorial);
        }
    }
    public void Btn_Item_Health()
    {
        if (check_Step_tutorial == 8)
        {
            obj_Item_Health.GetComponent<Canvas>().sortingOrder = 17;
            obj_Item_Ammo.GetComponent<Canvas>().sortingOrder = 41;
            Set_Poss_obj_Tut_Eff(obj_Item_Ammo, 2, 1);
            check_Step_tutorial = 9;
            PlayerPrefs.SetInt("check_Step_tutorial", check_Step_tutorial);
        }
    }
    public void Btn_Item_Ammo()
    {
        if (check_Step_tutorial == 9)
        {
            obj_Item_Ammo.GetComponent<Canvas>().sortingOrder = 17;

            obj_Item_Skill.GetComponent<Canvas>().sortingOrder = 41;
            Set_Poss_obj_Tut_Eff(obj_Item_Skill, 2, 1);
            check_Step_tutorial = 10;
            PlayerPrefs.SetInt("check_Step_tutorial", check_Step_tutorial);
        }
    }
    public void Btn_Item_Skill()
    {
        if (check_Step_tutorial == 10)
        {
            obj_Item_Skill.GetComponent<Canvas>().sortingOrder = 17;
            btn_Play_Game.GetComponent<Canvas>().sortingOrder = 41;
            Set_Poss_obj_Tut_Eff(btn_Play_Game, 2, 1);




            check_Step_tutorial = 11;
            PlayerPrefs.SetInt("check_Step_tutorial", check_Step_tutorial);
        }
    }
    public void Btn_Play_Game()
    {
        if (check_Step_tutorial == 11)
        {
            btn_Play_Game.GetComponent<Canvas>().sortingOrder = 17;


            // Only the effect is hidden. The shadow panel stays active at order 40 until
            // Btn_Upgrade turns it off.
            tutEffectInstance.SetActive(false);
            check_Step_tutorial = 12;
            PlayerPrefs.SetInt("check_Step_tutorial", check_Step_tutorial);
        }
    }
    public void Show_After_mainPlay()
    {
        // Resume point for a later launch. It shows the shadow again and creates a fresh effect
        // instance, because Start runs only one of the two creators.
        if (check_Step_tutorial == 14)
        {
            obj_shadowPanel.SetActive(true);

            obj_shadowPanel.GetComponent<Canvas>().sortingOrder = 40;
            btn_BackMap.GetComponent<Canvas>().sortingOrder = 41;
            tutEffectInstance = Instantiate(obj_Tut_Eff);
            Set_Poss_obj_Tut_Eff(btn_BackMap, 2, 1);
        }
    }
    public void Btn_BackMap()
    {
        if (check_Step_tutorial == 14)
        {

            btn_BackMap.GetComponent<Canvas>().sortingOrder = 3;

            obj_Upgrade.GetComponent<Canvas>().sortingOrder = 41;
            Set_Poss_obj_Tut_Eff(obj_Upgrade, 1, 2);
            // Enlarges the first child of the effect for this target. Btn_TapToUpgrade shrinks it
            // back to 0.7.
            tutEffectInstance.transform.GetChild(0).transform.localScale = new Vector3(2f, 2f, 2f);
            check_Step_tutorial = 15;
            PlayerPrefs.SetInt("check_Step_tutorial", check_Step_tutorial);
        }
    }
    public void Btn_TapToUpgrade()
    {
        if (check_Step_tutorial == 15)
        {


            obj_Upgrade.GetComponent<Canvas>().sortingOrder = 0;
            btn_Upgrade.GetComponent<Canvas>().sortingOrder = 41;
            Set_Poss_obj_Tut_Eff(btn_Upgrade, 1, 2);
            tutEffectInstance.transform.GetChild(0).transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            check_Step_tutorial = 16;
            PlayerPrefs.SetInt("check_Step_tutorial", check_Step_tutorial);
        }
    }
    public void Btn_TaptoUpg()
    {
    }
    public void Btn_Upgrade()
    {
        if (check_Step_tutorial == 16)
        {
            btn_Upgrade.GetComponent<Canvas>().sortingOrder = 12;
            // Final step: the shadow and the effect are turned off and the counter reaches 17,
            // which no handler here checks for.
            obj_shadowPanel.SetActive(false);
            tutEffectInstance.SetActive(false);

            check_Step_tutorial = 17;
            PlayerPrefs.SetInt("check_Step_tutorial", check_Step_tutorial);
        }
    }
    public void Btn_ExitUpg()
    {
    }
    public void HlDelay(float delaySeconds)
    {
    }
    public void EnableObject()
    {



        // ShowBtnTut1 creates the effect that later handlers use. Setting the counter to 1 makes
        // Btn_DailyGift the first handler that will respond.
        ShowBtnTut1();
        check_Step_tutorial = 1;
        PlayerPrefs.SetInt("check_Step_tutorial", check_Step_tutorial);
    }
    public void ShowBtnTut1()
    {
        obj_shadowPanel.SetActive(true);
        obj_shadowPanel.GetComponent<Canvas>().sortingOrder = 40;

        btn_DaiGif.GetComponent<Canvas>().sortingOrder = 41;
        tutEffectInstance = Instantiate(obj_Tut_Eff);


        Set_Poss_obj_Tut_Eff(btn_DaiGif, 2, 1);
    }

    /// <summary>
    /// indexShow and indexHide pick child indices of the effect. For example (2, 1) shows child 2
    /// and hides child 1, while (1, 2) does the reverse, which flips the effect between two
    /// variants. The effect prefab therefore needs at least three children.
    /// </summary>
    public void Set_Poss_obj_Tut_Eff(GameObject obj_parent, int indexShow, int indexHide)
    {
        tutEffectInstance.transform.GetChild(indexShow).gameObject.SetActive(true);
        tutEffectInstance.transform.GetChild(indexHide).gameObject.SetActive(false);
        // SetParent keeps the world position by default, so the local position is zeroed next to
        // centre the effect on the target's pivot.
        tutEffectInstance.transform.SetParent(obj_parent.transform);
        tutEffectInstance.transform.localPosition = new Vector3(0f, 0f, 0f);
    }
}
