/*
 * Renders a score as digit sprites, one Image per digit.
 */
using UnityEngine;
using UnityEngine.UI;
public class DisplayScore : MonoBehaviour
{
    public Sprite[] scoreSprites;  
    public Image[] scoreImages;  
    //Start from right
    public void ShowScore(int score)
    {
        long a = 0;
        long b = 10;
        for (int i = 0; i < scoreImages.Length; i++) 
        {
            // Digit i from the right: with score 472 and b 100, 472 % 100 / 10 = 7.
            a = score % b / (b / 10);
            scoreImages[i].sprite = scoreSprites[a];
            b = b * 10;
        }
    }
}
