using UnityEngine;

public class AboutPopup : MonoBehaviour
{
    //Contact page's Icon Button Methods
    public void Contact()
    {
        // Opens the page in the platform's external browser or app; the game itself stays running.
        Application.OpenURL("https://www.facebook.com/example.gamepage/");
    }
}
