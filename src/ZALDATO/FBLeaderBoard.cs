/*
 * Builds a Unity UI leaderboard from FBLogin.ScoreEntry.ScoreEntries. For each entry it clones a
 * row template, fills in the name, score and rank styling, downloads the avatar picture, and then
 * attaches the row under this object. Start runs as a coroutine and waits for each download before
 * building the next row. LoadImages repeats the same loop but puts the avatar on a SpriteRenderer
 * with a fixed 80x80 crop. LoadAvatar downloads one URL and appends the whole image to
 * leaderBoardAvatars, which both loops only reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace ZALDATO
{
    public class FBLeaderBoard : MonoBehaviour
    {
        public ScrollRect scrollRect;
        public Image imgAvatar;
        public Text txtPlayerName, txtPlayerScore;
        /// <summary>
        /// Row template whose children are expected in this order: avatar (0), name text (1), score
        /// text (2) and rank number text (3).
        /// </summary>
        public GameObject gInstance;
        public Sprite firstRankSprite, secondRankSprite, thirdRankSprite, defaultRankSprite;
        public Text txtIndex;
        /// <summary>
        /// Holds the sprites added by LoadAvatar; both row-building loops replace it with an empty
        /// list before they start.
        /// </summary>
        List<Sprite> leaderBoardAvatars;

        IEnumerator LoadImages()
        {
            leaderBoardAvatars = new List<Sprite>();
            for (int i = 0; i < FBLogin.ScoreEntry.ScoreEntries.Count; i++)
            {
                GameObject gIns = Instantiate(gInstance) as GameObject;
                gIns.name = FBLogin.ScoreEntry.ScoreEntries[i].PlayerName;
                gIns.transform.GetChild(1).GetComponent<Text>().text = FBLogin.ScoreEntry.ScoreEntries[i].PlayerName;
                gIns.transform.GetChild(2).GetComponent<Text>().text = FBLogin.ScoreEntry.ScoreEntries[i].Score.ToString();

                // The top three rows (i = 0, 1, 2) get medal backgrounds and hide the number
                // label; from the fourth row on, the label shows i + 1, so i = 3 displays "4".
                switch (i)
                {
                    case 0:
                        gIns.GetComponent<Image>().sprite = firstRankSprite;
                        gIns.transform.GetChild(3).gameObject.SetActive(false);
                        break;
                    case 1:
                        gIns.GetComponent<Image>().sprite = secondRankSprite;
                        gIns.transform.GetChild(3).gameObject.SetActive(false);
                        break;
                    case 2:
                        gIns.GetComponent<Image>().sprite = thirdRankSprite;
                        gIns.transform.GetChild(3).gameObject.SetActive(false);
                        break;
                    default:
                        gIns.transform.GetChild(3).gameObject.SetActive(true);
                        gIns.GetComponent<Image>().sprite = defaultRankSprite;
                        gIns.transform.GetChild(3).GetComponent<Text>().text = "" + (i + 1);
                        break;
                }

                // LOAD AVATAR
                WWW wwwProfile = new WWW(FBLogin.ScoreEntry.ScoreEntries[i].PictureUrl);
                // Suspends the coroutine until the download finishes, so avatars load one at a
                // time and each row appears only after its picture has arrived.
                yield return wwwProfile;
                Debug.LogError("WIDTH: " + wwwProfile.texture.width + ", HEIGHT: " + wwwProfile.texture.height);
                // The crop is a fixed 80x80 square taken from the texture's bottom-left corner, at
                // 100 pixels per unit and with a centred pivot.
                Sprite sprAvatar = Sprite.Create(wwwProfile.texture, new Rect(0, 0, 80, 80), new Vector2(0.5f, 0.5f), 100f);
                gIns.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = sprAvatar;

                gIns.SetActive(true);
                // Passing false keeps the clone's local position, rotation and scale from the
                // template instead of preserving its world placement.
                gIns.transform.SetParent(gameObject.transform, false);
            }
            // Runs once after every row has been added and scrolls the list back to the top.
            scrollRect.verticalNormalizedPosition = 1;
        }

        // Use this for initialization
        IEnumerator Start()
        {
            leaderBoardAvatars = new List<Sprite>();
            for (int i = 0; i < FBLogin.ScoreEntry.ScoreEntries.Count; i++)
            {
                GameObject gIns = Instantiate(gInstance) as GameObject;
                gIns.name = FBLogin.ScoreEntry.ScoreEntries[i].PlayerName;
                gIns.transform.GetChild(1).GetComponent<Text>().text = FBLogin.ScoreEntry.ScoreEntries[i].PlayerName;
                gIns.transform.GetChild(2).GetComponent<Text>().text = FBLogin.ScoreEntry.ScoreEntries[i].Score.ToString();

                switch (i)
                {
                    case 0:
                        gIns.GetComponent<Image>().sprite = firstRankSprite;
                        gIns.transform.GetChild(3).gameObject.SetActive(false);
                        break;
                    case 1:
                        gIns.GetComponent<Image>().sprite = secondRankSprite;
                        gIns.transform.GetChild(3).gameObject.SetActive(false);
                        break;
                    case 2:
                        gIns.GetComponent<Image>().sprite = thirdRankSprite;
                        gIns.transform.GetChild(3).gameObject.SetActive(false);
                        break;
                    default:
                        gIns.transform.GetChild(3).gameObject.SetActive(true);
                        gIns.GetComponent<Image>().sprite = defaultRankSprite;
                        gIns.transform.GetChild(3).GetComponent<Text>().text = "" + (i + 1);
                        break;
                }

                // LOAD AVATAR
                WWW wwwProfile = new WWW(FBLogin.ScoreEntry.ScoreEntries[i].PictureUrl);
                yield return wwwProfile;
                Texture2D tex = wwwProfile.texture;
                // Clamping keeps the rect inside the texture, so a 50x120 picture gives a 50x80
                // rect starting at the bottom-left corner.
                Sprite sprAvatar = Sprite.Create(tex, new Rect(0, 0, Mathf.Min(80, tex.width), Mathf.Min(80, tex.height)), new Vector2(0.5f, 0.5f), 100f);
                // Unlike LoadImages, this loop sets the avatar on a UI Image component.
                gIns.transform.GetChild(0).GetComponent<Image>().sprite = sprAvatar;

                gIns.SetActive(true);
                gIns.transform.SetParent(gameObject.transform, false);
            }
            scrollRect.verticalNormalizedPosition = 1;
        }

        IEnumerator LoadAvatar(string url)
        {
            WWW wwwAvatar = new WWW(url);
            yield return wwwAvatar;
            // Uses the full downloaded texture rather than an 80-pixel crop, so the sprite matches
            // the picture's own size.
            Sprite sprAvatar = Sprite.Create(wwwAvatar.texture, new Rect(0, 0, wwwAvatar.texture.width, wwwAvatar.texture.height), new Vector2(0.5f, 0.5f), 100f);
            leaderBoardAvatars.Add(sprAvatar);
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
