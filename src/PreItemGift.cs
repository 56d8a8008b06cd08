/*
 * Describes a gift asset that grants pre-items of one upgrade category. Claim reads item.type and
 * adds total to the matching PlayerProgress counter, while GetIcon and GetLabel supply the sprite
 * and text shown for the gift. The other void methods run the same switch as Claim, and the other
 * Sprite and string methods return what GetIcon and GetLabel return. A change to the crediting or
 * display rule therefore has to be repeated in every one of them to keep them in step.
 */
using UnityEngine;

/// <summary>
/// The attribute adds a Custom/Giftable/Pre Item entry to the editor's Create menu, so each gift is
/// set up as its own asset with its own item and total.
/// </summary>
[CreateAssetMenu (menuName="Custom/Giftable/Pre Item")]
public class PreItemGift : Giftable {
    /// <summary>
    /// Optional sprite for this gift. When it is left empty, every icon method falls back to the
    /// shared sprite for item.type.
    /// </summary>
    public Sprite thumbnail;
	/// <summary>
	/// Must be assigned. Every crediting method reads item.type unconditionally, and the icon
	/// methods read it whenever thumbnail is empty.
	/// </summary>
	public PreItem item;
    /// <summary>
    /// Amount added per crediting call and the number shown by the text methods. Nothing here
    /// limits its range, so a negative value would lower the counter.
    /// </summary>
    public int total;
    /// <summary>
    /// Returns the bare number with no unit or category, so a total of 12 yields "12".
    /// </summary>
    public string GetValueText() {
        return total.ToString();
    }
    public string GetAmountText() {
        return total.ToString();
    }
    /// <summary>
    /// Overrides Giftable's claim. Damange goes to PlayerPreItemAmmo, Health to PlayerPreItemHealth
    /// and Skill to PlayerPreItemSkill. For example, Health with total 3 and a counter at 2 leaves
    /// the counter at 5. Each call adds again, because nothing here marks the gift as taken, so
    /// callers decide how often it runs.
    /// </summary>
    public override void Claim() {
        switch (item.type) {
            case UpgradeCategory.Damange: {
                PlayerProgress.PlayerPreItemAmmo += total;
                break;
            }
            case UpgradeCategory.Health: {
                PlayerProgress.PlayerPreItemHealth += total;
                break;
            }
            case UpgradeCategory.Skill: {
                PlayerProgress.PlayerPreItemSkill += total;
                break;
            }
            // Any other category credits nothing and raises no error, so a new category needs its
            // own case here and in every copy below.
            default: {
                break;
            }
        }
    }
    /// <summary>
    /// Gives the same counter change as Claim for the same item.type and total.
    /// </summary>
    public void Redeem() {
        switch (item.type) {
            case UpgradeCategory.Damange: {
                PlayerProgress.PlayerPreItemAmmo += total;
                break;
            }
            case UpgradeCategory.Health: {
                PlayerProgress.PlayerPreItemHealth += total;
                break;
            }
            case UpgradeCategory.Skill: {
                PlayerProgress.PlayerPreItemSkill += total;
                break;
            }
            default: {
                break;
            }
        }
    }
    /// <summary>
    /// Returns the same sprite as GetIcon.
    /// </summary>
    public Sprite GetIcon3() {
        if (thumbnail == null) return DataManager.Instance.preitemSprites[item.type];
        else return thumbnail;
    }
    public Sprite GetPreview() {
        if (thumbnail == null) return DataManager.Instance.preitemSprites[item.type];
        else return thumbnail;
    }
    public string GetCountLabel()
    {
        return total.ToString();
    }

    /// <summary>
    /// Same effect as Claim. The only difference is that item.type is first read into a local
    /// variable.
    /// </summary>
    public void Claim2()
    {
        var preType = item.type;
        switch (preType)
        {
            case UpgradeCategory.Damange:
                {
                    PlayerProgress.PlayerPreItemAmmo += total;
                    break;
                }
            case UpgradeCategory.Health:
                {
                    PlayerProgress.PlayerPreItemHealth += total;
                    break;
                }
            case UpgradeCategory.Skill:
                {
                    PlayerProgress.PlayerPreItemSkill += total;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Returns the same sprite as GetIcon.
    /// </summary>
    public Sprite GetSprite()
    {
        if (thumbnail == null) return DataManager.Instance.preitemSprites[item.type];
        else return thumbnail;
    }

    public string GetQuantityText()
    {
        return total.ToString();
    }

    /// <summary>
    /// Credits the same counter by the same amount as Claim.
    /// </summary>
    public void Collect()
    {
        switch (item.type) {
            case UpgradeCategory.Damange: {
                PlayerProgress.PlayerPreItemAmmo += total;
                break;
            }
            case UpgradeCategory.Health: {
                PlayerProgress.PlayerPreItemHealth += total;
                break;
            }
            case UpgradeCategory.Skill: {
                PlayerProgress.PlayerPreItemSkill += total;
                break;
            }
            default: {
                break;
            }
        }
    }

    public string GetTotalText()
    {
        return total.ToString();
    }

    /// <summary>
    /// Overrides Giftable's icon. Unity's overloaded == treats an unassigned or destroyed sprite as
    /// null, so either case falls through to DataManager's preitemSprites entry for item.type. That
    /// path relies on DataManager.Instance being set when it is called.
    /// </summary>
    public override Sprite GetIcon()
    {
        if (thumbnail == null) return DataManager.Instance.preitemSprites[item.type];
        else return thumbnail;
    }

    /// <summary>
    /// Same counter change as Claim, so calling it together with Claim for one gift credits total
    /// twice.
    /// </summary>
    public void Consume()
    {
        var preType = item.type;
        switch (preType)
        {
            case UpgradeCategory.Damange:
                {
                    PlayerProgress.PlayerPreItemAmmo += total;
                    break;
                }
            case UpgradeCategory.Health:
                {
                    PlayerProgress.PlayerPreItemHealth += total;
                    break;
                }
            case UpgradeCategory.Skill:
                {
                    PlayerProgress.PlayerPreItemSkill += total;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Same thumbnail-or-shared-sprite choice as GetIcon.
    /// </summary>
    public Sprite GetImage()
    {
        if (thumbnail == null) return DataManager.Instance.preitemSprites[item.type];
        else return thumbnail;
    }

    public Sprite GetPicture()
    {
        if (thumbnail == null) return DataManager.Instance.preitemSprites[item.type];
        else return thumbnail;
    }

    public Sprite GetBadge()
    {
        if (thumbnail == null) return DataManager.Instance.preitemSprites[item.type];
        else return thumbnail;
    }

    /// <summary>
    /// Same counter change as Claim, including ignoring categories other than the three handled.
    /// </summary>
    public void Use()
    {
        var preType = item.type;
        switch (preType)
        {
            case UpgradeCategory.Damange:
                {
                    PlayerProgress.PlayerPreItemAmmo += total;
                    break;
                }
            case UpgradeCategory.Health:
                {
                    PlayerProgress.PlayerPreItemHealth += total;
                    break;
                }
            case UpgradeCategory.Skill:
                {
                    PlayerProgress.PlayerPreItemSkill += total;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Overrides Giftable's label with the plain count, the same text every string method here
    /// returns.
    /// </summary>
    public override string GetLabel()
    {
        return total.ToString();
    }

    public Sprite GetEmblem()
    {
        if (thumbnail == null) return DataManager.Instance.preitemSprites[item.type];
        else return thumbnail;
    }

    /// <summary>
    /// Adds total to the counter picked by item.type, exactly as Claim does. It does not read or
    /// set any equipped state.
    /// </summary>
    public void Equip()
    {
        switch (item.type) {
            case UpgradeCategory.Damange: {
                PlayerProgress.PlayerPreItemAmmo += total;
                break;
            }
            case UpgradeCategory.Health: {
                PlayerProgress.PlayerPreItemHealth += total;
                break;
            }
            case UpgradeCategory.Skill: {
                PlayerProgress.PlayerPreItemSkill += total;
                break;
            }
            default: {
                break;
            }
        }
    }

    /// <summary>
    /// Same sprite choice as GetIcon.
    /// </summary>
    public Sprite GetSymbol()
    {
        if (thumbnail == null) return DataManager.Instance.preitemSprites[item.type];
        else return thumbnail;
    }

    /// <summary>
    /// Returns only the count, without the item's category or name.
    /// </summary>
    public string GetSummary()
    {
        return total.ToString();
    }

    public string GetDescription()
    {
        return total.ToString();
    }

    public string GetTooltip()
    {
        return total.ToString();
    }

    /// <summary>
    /// Same counter change as Claim.
    /// </summary>
    public void Receive()
    {
        var preType = item.type;
        switch (preType)
        {
            case UpgradeCategory.Damange:
                {
                    PlayerProgress.PlayerPreItemAmmo += total;
                    break;
                }
            case UpgradeCategory.Health:
                {
                    PlayerProgress.PlayerPreItemHealth += total;
                    break;
                }
            case UpgradeCategory.Skill:
                {
                    PlayerProgress.PlayerPreItemSkill += total;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Same counter change as Claim.
    /// </summary>
    public void Award()
    {
        switch (item.type) {
            case UpgradeCategory.Damange: {
                PlayerProgress.PlayerPreItemAmmo += total;
                break;
            }
            case UpgradeCategory.Health: {
                PlayerProgress.PlayerPreItemHealth += total;
                break;
            }
            case UpgradeCategory.Skill: {
                PlayerProgress.PlayerPreItemSkill += total;
                break;
            }
            default: {
                break;
            }
        }
    }

    /// <summary>
    /// Same sprite choice as GetIcon.
    /// </summary>
    public Sprite GetGraphic()
    {
        if (thumbnail == null) return DataManager.Instance.preitemSprites[item.type];
        else return thumbnail;
    }

    public string GetCaption()
    {
        return total.ToString();
    }

    public string GetHint()
    {
        return total.ToString();
    }

    public string GetNote()
    {
        return total.ToString();
    }

    /// <summary>
    /// Same counter change as Claim.
    /// </summary>
    public void Credit()
    {
        switch (item.type) {
            case UpgradeCategory.Damange: {
                PlayerProgress.PlayerPreItemAmmo += total;
                break;
            }
            case UpgradeCategory.Health: {
                PlayerProgress.PlayerPreItemHealth += total;
                break;
            }
            case UpgradeCategory.Skill: {
                PlayerProgress.PlayerPreItemSkill += total;
                break;
            }
            default: {
                break;
            }
        }
    }

    /// <summary>
    /// Same counter change as Claim, with item.type read once into a local variable.
    /// </summary>
    public void Bestow()
    {
        var preType = item.type;
        switch (preType)
        {
            case UpgradeCategory.Damange:
                {
                    PlayerProgress.PlayerPreItemAmmo += total;
                    break;
                }
            case UpgradeCategory.Health:
                {
                    PlayerProgress.PlayerPreItemHealth += total;
                    break;
                }
            case UpgradeCategory.Skill:
                {
                    PlayerProgress.PlayerPreItemSkill += total;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    public string GetBlurb()
    {
        return total.ToString();
    }

    /// <summary>
    /// Same sprite choice as GetIcon.
    /// </summary>
    public Sprite GetFigure()
    {
        if (thumbnail == null) return DataManager.Instance.preitemSprites[item.type];
        else return thumbnail;
    }

    public string GetStatus()
    {
        return total.ToString();
    }

    /// <summary>
    /// Adds total to the counter chosen by item.type, the same as Claim. It does not add the gift
    /// to any collection.
    /// </summary>
    public void Add()
    {
        switch (item.type) {
            case UpgradeCategory.Damange: {
                PlayerProgress.PlayerPreItemAmmo += total;
                break;
            }
            case UpgradeCategory.Health: {
                PlayerProgress.PlayerPreItemHealth += total;
                break;
            }
            case UpgradeCategory.Skill: {
                PlayerProgress.PlayerPreItemSkill += total;
                break;
            }
            default: {
                break;
            }
        }
    }

    /// <summary>
    /// Same sprite choice as GetIcon.
    /// </summary>
    public Sprite GetVisual()
    {
        if (thumbnail == null) return DataManager.Instance.preitemSprites[item.type];
        else return thumbnail;
    }

    /// <summary>
    /// Same sprite choice as GetIcon, falling back to preitemSprites when thumbnail is empty.
    /// </summary>
    public Sprite GetAvatar()
    {
        if (thumbnail == null) return DataManager.Instance.preitemSprites[item.type];
        else return thumbnail;
    }
}
