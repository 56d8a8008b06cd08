using UnityEngine;
using UnityEngine.UI;

public class TableView : ScrollRect
{

    public void SetAdapter(ISlotProvider provider)
    {
        // Destroy is deferred to the end of the frame, so old children still sit beside the new
        // ones until then.
        foreach (Transform child in content)
        {
            Destroy(child.gameObject);
        }

        // The slot count is read once; with zero slots, content ends empty.
        for (int i = 0, imax = provider.GetSlotCount(); i < imax; i++)
        {
            RectTransform item = provider.GetSlotTransform(i);
            // Passing false keeps the item's local layout values instead of its world position.
            item.SetParent(content, false);
        }
    }

}
