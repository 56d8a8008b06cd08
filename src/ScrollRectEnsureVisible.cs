/*
 * Scrolls a ScrollRect's content horizontally so a given child lands at the scroll rect's local x
 * of zero, clamped to a fixed range.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof (ScrollRect))]
public class ScrollRectEnsureVisible : MonoBehaviour
{
	private ScrollRect m_ScrollRect;
	private RectTransform m_ScrollRectTransform;

	public void CenterToItem(RectTransform child)
	{
		// Components are fetched lazily, so this works even if called before any Unity lifecycle
		// method runs.
		if (m_ScrollRect == null){
			m_ScrollRect = GetComponent<ScrollRect>();
		}
		if (m_ScrollRectTransform == null){
			m_ScrollRectTransform = GetComponent<RectTransform>();
		}

		// Item is here
		var itemCenterPositionInScroll = m_ScrollRectTransform.InverseTransformPoint(child.position);
		// For example, a child at local x 150 makes this -150, shifting the content 150 units
		// left.
		var difff = -itemCenterPositionInScroll.x;
		// Now set
		var posX = m_ScrollRect.content.anchoredPosition.x + difff;
		// The content's x is kept between -(content width) + 720 and 0.
		posX = Mathf.Min(0, posX);
		posX = Mathf.Max(-m_ScrollRect.content.sizeDelta.x + 720f, posX);
		m_ScrollRect.content.anchoredPosition = new Vector2(posX, m_ScrollRect.content.anchoredPosition.y);
	}
}
