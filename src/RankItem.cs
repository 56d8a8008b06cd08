/*
 * Fills one leaderboard row from a PlayerRecord: the name, a name colour set by unlock state, the
 * formatted score, and a rank badge chosen by the record's Level.
 */
using UnityEngine;
using UnityEngine.UI;


    public class RankItem : MonoBehaviour
    {
        public Image rankThumb;
        public Text rankIndex;
        public Text nameText;
        public Text scoreText;

        public Sprite firstSprite;
        public Sprite secondSprite;
        public Sprite thirdSprite;
        public Sprite fourSprite;

        public void UpdateView(PlayerRecord record)
        {
            nameText.text = record.Name;
            // Unlocked players get a white name; locked ones are tinted cyan (the red channel is
            // zero).
            nameText.color = record.IsUnlocked ? new Color(1, 1, 1) : new Color(0, 1, 1);
            scoreText.text = StageValidator.ToWholeNumberString(record.Amount);

            // Levels 1 to 3 each use their own sprite and hide the numeric rank label.
            switch (record.Level)
            {
                case 1:
                    rankThumb.sprite = firstSprite;
                    rankIndex.gameObject.SetActive(false);
                    break;

                case 2:
                    rankThumb.sprite = secondSprite;
                    rankIndex.gameObject.SetActive(false);
                    break;

                case 3:
                    rankThumb.sprite = thirdSprite;
                    rankIndex.gameObject.SetActive(false);
                    break;

                // Every other Level lands here, including 0 or negative values. For example, Level
                // 7 shows fourSprite with the label text "7".
                default:
                    rankThumb.sprite = fourSprite;
                    rankIndex.gameObject.SetActive(true);
                    rankIndex.text = record.Level.ToString();
                    break;
            }
        }
    }
