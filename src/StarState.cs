/*
 * Swaps the sprite on this object's required Image among three star sprites, chosen by an integer
 * count. The methods differ only in indexing: one-based methods map 1, 2, 3 to the one-, two- and
 * three-star sprites, while zero-based ones map 0, 1, 2. Any value outside a method's range
 * matches no case and leaves the current sprite as it was.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// RequireComponent makes Unity add an Image when this component is attached, so
/// GetComponent&lt;Image&gt;() below finds one.
/// </summary>
[RequireComponent(typeof(Image))]
public class StarState : MonoBehaviour 
{

	public Sprite oneStar;
	public Sprite twoStar;
	public Sprite threeStar;

	/// <summary>
	/// Example: SetStarSpriteOneBased1(2) shows twoStar; passing 0 or 4 changes nothing.
	/// </summary>
	public void SetStarSpriteOneBased1(int stars)
	{
		Image image = GetComponent<Image>();
		switch (stars)
		{
			case 1 : image.sprite = oneStar;
				break;
			case 2 : image.sprite = twoStar;
				break;
			case 3 : image.sprite = threeStar;
				break;
		}
	}

	/// <summary>
	/// Example: 2 here shows threeStar, the same sprite that 3 gives in the one-based methods.
	/// </summary>
	public void SetStarSpriteZeroBased1(int stars)
	{
		Image image = GetComponent<Image>();
		switch (stars)
		{
			case 0 : image.sprite = oneStar;
				break;
			case 1 : image.sprite = twoStar;
				break;
			case 2 : image.sprite = threeStar;
				break;
		}
	}

	public void SetStarSpriteZeroBased2(int stars)
	{
		Image image = GetComponent<Image>();
		switch (stars)
		{
			case 0 : image.sprite = oneStar;
				break;
			case 1 : image.sprite = twoStar;
				break;
			case 2 : image.sprite = threeStar;
				break;
		}
	}

	public void SetStar(int stars)
	{
		Image image = GetComponent<Image>();
		switch (stars)
		{
			case 1 : image.sprite = oneStar;
				break;
			case 2 : image.sprite = twoStar;
				break;
			case 3 : image.sprite = threeStar;
				break;
		}
	}

	public void SetStarSpriteOneBased2(int stars)
	{
		Image image = GetComponent<Image>();
		switch (stars)
		{
			case 1 : image.sprite = oneStar;
				break;
			case 2 : image.sprite = twoStar;
				break;
			case 3 : image.sprite = threeStar;
				break;
		}
	}

	public void SetStarSpriteZeroBased3(int stars)
	{
		Image image = GetComponent<Image>();
		switch (stars)
		{
			case 0 : image.sprite = oneStar;
				break;
			case 1 : image.sprite = twoStar;
				break;
			case 2 : image.sprite = threeStar;
				break;
		}
	}

	public void SetStarSpriteOneBased3(int stars)
	{
		Image image = GetComponent<Image>();
		switch (stars)
		{
			case 1 : image.sprite = oneStar;
				break;
			case 2 : image.sprite = twoStar;
				break;
			case 3 : image.sprite = threeStar;
				break;
		}
	}

	public void SetStarSpriteZeroBased4(int stars)
	{
		Image image = GetComponent<Image>();
		switch (stars)
		{
			case 0 : image.sprite = oneStar;
				break;
			case 1 : image.sprite = twoStar;
				break;
			case 2 : image.sprite = threeStar;
				break;
		}
	}
}
