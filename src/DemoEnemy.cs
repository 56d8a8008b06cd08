/*
 * Steps through planes one at a time: HideCurrent deactivates and stops the shown plane, the index
 * moves, then ShowCurrent activates the new one and displays its object name.
 */
using UnityEngine;
using UnityEngine.UI;
public class DemoEnemy : MonoBehaviour
{
    public Text nameText;
    public Airplane[] planes;
    int currentIndex; 
    public void Prev() 
    {
        HideCurrent(); 
        // Wraps around: stepping back from index 0 goes to the last plane, just as Next wraps from
        // the last to 0.
        if (currentIndex <= 0)
            currentIndex = planes.Length - 1; 
        else
            currentIndex--; 
        ShowCurrent(); 
    }
    public void Next() 
    {
        HideCurrent(); 
        if (currentIndex >= planes.Length - 1)
            currentIndex = 0; 
        else
            currentIndex++; 
        ShowCurrent(); 
    }
    void Start()
    {
        ShowCurrent();
    }
    private void ShowCurrent() 
    {
        planes[currentIndex].gameObject.SetActive(true);
        planes[currentIndex].Fire(false); 
        nameText.text = planes[currentIndex].gameObject.name; 
    }
    void HideCurrent()
    {
        planes[currentIndex].gameObject.SetActive(false);
        planes[currentIndex].CeaseFire(); 
        nameText.text = ""; 
    }
}
