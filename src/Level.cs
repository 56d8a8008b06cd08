/*
 * Sets up one level-select button: Awake caches its Button, and SetLevelData fills the number
 * label, star badge and locked look from PlayerProgress, DataManager's level list and
 * StageValidator.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class Level : MonoBehaviour
{
    public Image levelImage;
    public Sprite levelAvailable;
    public Sprite levelUnavailable;
    public Text levelText;
    public Image starImage;
    public Sprite oneStar;
    public Sprite twoStar;
    public Sprite threeStar;
    public MyButton requiredStar;
    public MyButton requiredLevel;

    [HideInInspector]
    public Button button;

    void Awake()
    {
        button = GetComponent<Button>();
    }

    public void Btn_Level_1_Tutorial(){
		TutController._tutorial.Btn_Level_1 ();
    }

    public void SetLevelData(int levelIndex)
    {
        // The level counts as reached only if its index is at most PlayerMaxLevel and exists in
        // gameLevels; otherwise the else branch hides the stars and shows the unavailable sprite.
        if (levelIndex <= PlayerProgress.PlayerMaxLevel && levelIndex < SingletonScriptableObject<DataManager>.Instance.gameLevels.Length)
        {
            // A reached level with no progress entry yet shows no star badge.
            if (PlayerProgress.Levels.Count > levelIndex)
            {
                switch (PlayerProgress.Levels[levelIndex].Stars)
                {
                    case 1:
                        starImage.gameObject.SetActive(true);
                        starImage.sprite = oneStar;
                        break;
                    case 2:
                        starImage.gameObject.SetActive(true);
                        starImage.sprite = twoStar;
                        break;
                    case 3:
                        starImage.gameObject.SetActive(true);
                        starImage.sprite = threeStar;
                        break;
                    // Star counts outside 1 to 3, such as 0, hide the badge.
                    default:
                        starImage.gameObject.SetActive(false);
                        break;
                }
            }
            else
            {
                starImage.gameObject.SetActive(false);
            }

            // When the requirement fails, the badge text comes from the level data's starRequired,
            // not from the out value requiredStars.
            if (!StageValidator.MeetsStarRequirement(levelIndex, out int requiredStars))
            {
                levelImage.sprite = levelUnavailable;
                requiredStar.gameObject.SetActive(true);

                var data = SingletonScriptableObject<DataManager>.Instance.gameLevels[levelIndex];
                requiredStar.mainText.text = data.starRequired.ToString();
            }
        }
        else
        {
            starImage.gameObject.SetActive(false);
            levelImage.sprite = levelUnavailable;
        }
        // The label is one-based, so index 0 shows "1".
        levelText.text = (levelIndex + 1).ToString();
    }
}
