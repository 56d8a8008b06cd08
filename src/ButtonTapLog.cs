/*
 * Each click on the required sibling Button sends an analytics button event carrying the
 * inspector-set logName and screenName; Click_Skill_Tutorial separately advances the saved
 * tutorial step from 12 to 13.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonTapLog : MonoBehaviour
{
    private void Awake()
    {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(OnButtonClicked);
    }

    private void OnButtonClicked()
    {
        LazySingleton<AnalyticsEventLogger>.Instance.LogButtonEvent(logName, screenName);
    }

    public void Click_Skill_Tutorial()
    {
        // Only step 12 passes, so once step 13 is saved, repeated calls do nothing.
        if (PlayerPrefs.GetInt("check_Step_tutorial") == 12)
        {
            Time.timeScale = 1f;
            CampaignSceneController._campaign.obj_PanelShadow.SetActive(false);
            gameObject.GetComponent<Canvas>().sortingOrder = 5;
            CampaignSceneController._campaign.obj_crr_obj_Tut_Eff.SetActive(false);
            TutController.check_Step_tutorial = 13;
            PlayerPrefs.SetInt("check_Step_tutorial", TutController.check_Step_tutorial);
        }
    }

    public string logName;
    public string screenName;
}
