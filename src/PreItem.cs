/*
 * Defines a designer-made asset that pairs an upgrade category with a number and a price, and
 * turns the category into a localized one-line description. Every description method runs the same
 * switch on type. Damange and Health insert value into a localized format string, Skill and
 * Support return fixed localized text, and any other category yields an empty string. The methods
 * read only the serialized fields and keep no state, so they can be called in any order and any
 * number of times.
 */
using UnityEngine;

/// <summary>
/// Adds a Custom/Pre Item entry to the editor's asset creation menu, so each instance is a separate
/// asset file whose fields are set in the Inspector.
/// </summary>
[CreateAssetMenu(menuName = "Custom/Pre Item")]
public class PreItem : ScriptableObject
{
    /// <summary>
    /// Chooses the branch every description method takes; a value with no matching case makes them
    /// return an empty string.
    /// </summary>
    public UpgradeCategory type;
    /// <summary>
    /// Number inserted only into the Damange and Health descriptions; Skill and Support text never
    /// shows it.
    /// </summary>
    public float value;
    public GameCurrency price;
    /// <summary>
    /// Builds the description from type and value only: the switch picks one localization term, and
    /// only the two numeric categories pass value through string.Format.
    /// </summary>
    public string GetItemDescription01()
    {
        // Switching on the enum makes case order irrelevant; each category maps to exactly one
        // term and one return.
        switch (type)
        {
            case UpgradeCategory.Damange:
                // With value 25 and localized text holding {0}, the placeholder becomes 25; text
                // without a placeholder drops the number without error.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                // Same path as damage with the health term, so value 0 still prints as 0 rather
                // than being left out.
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                // Skill and Support return the term unchanged, so value has no effect on their
                // text.
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        // Reached for any type without a case, including an integer cast to the enum that names no
        // member; the result is empty, never null.
        return string.Empty;
    }
    /// <summary>
    /// Gives the same string as GetItemDescription01 for every field state, since the bodies match
    /// line for line.
    /// </summary>
    public string GetItemDescription02()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // Only one format argument is passed, so an index such as {1} in the localized
                // text makes string.Format throw FormatException.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Same result as the other variants; the terms are read again on each call, as this asset
    /// caches nothing.
    /// </summary>
    public string GetItemDescription03()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // Literal braces in the localized text must be doubled as {{ and }}; a lone brace
                // makes string.Format throw.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Matches GetItemDescription01 in output; a change to type or value in the Inspector shows on
    /// the next call.
    /// </summary>
    public string GetItemDescription04()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // A format item such as {0:0.0} in the localized text sets the digits, so value 3
                // renders as 3.0.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Same switch and terms as the other description methods, so their outputs agree for any
    /// asset.
    /// </summary>
    public string GetItemDescription05()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // With {0:0} in the localized text, 2.4 renders as 2 and 7.6 as 8, because the
                // custom format rounds to whole numbers.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns what GetItemDescription01 returns; type alone decides whether value appears in the
    /// text.
    /// </summary>
    public string GetItemDescription06()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // Negative values keep their sign: -5 renders with the current culture's negative
                // sign in front.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Same output as the other variants for equal field values.
    /// </summary>
    public string GetItemDescription07()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // A NaN value is written as the current culture's NaN symbol; string.Format does
                // not throw for it.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Mirrors GetItemDescription01; the only inputs are the two serialized fields and the
    /// localization terms.
    /// </summary>
    public string GetItemDescription08()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // If the damage term came back null, string.Format would throw
                // ArgumentNullException instead of returning text.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Same body as the numbered siblings, giving identical text for the same asset.
    /// </summary>
    public string GetItemDescription09()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // value is a float, so each call boxes it into the format argument before
                // substitution.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Produces the same description as GetItemDescription01.
    /// </summary>
    public string GetItemDescription10()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // Default float formatting prints 0.1 entered in the Inspector as 0.1, even though
                // the stored float only approximates it.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Identical logic; a Health asset with value 40 gives the health text with 40 in place of {0}.
    /// </summary>
    public string GetItemDescription11()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                // The health text follows the same single-argument rule: {0} is the only index it
                // may use.
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns the same string as the other variants; none of them writes to any field.
    /// </summary>
    public string GetItemDescription12()
    {
        // Nothing is precomputed, so editing type at runtime changes the branch taken on the very
        // next call.
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Same result as GetItemDescription01; Damange and Health are the only categories whose text
    /// depends on value.
    /// </summary>
    public string GetItemDescription13()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // General formatting adds no group separators, so value 1500 appears as 1500, not
                // 1,500.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Unnumbered variant with the same body as the numbered ones; for any type and value it
    /// returns what GetItemDescription01 returns.
    /// </summary>
    public string GetItemDescription()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                // Support text is returned as is; a Support asset with value 0 and one with value
                // 99 read the same.
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Same output as its siblings for equal field values.
    /// </summary>
    public string GetItemDescription15()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // A current culture with a comma decimal separator turns 12.5 into 12,5 inside
                // this text.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Copies the shared switch; type picks the term, value fills {0} only for the two numeric
    /// categories.
    /// </summary>
    public string GetItemDescription16()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // With {0:F2} in the localized text, value 1 renders as 1.00 under a
                // period-decimal culture.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Gives the same string as GetItemDescription01.
    /// </summary>
    public string GetItemDescription17()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                // An alignment item such as {0,5} pads the number to five characters, so 42
                // becomes three spaces then 42.
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Same body as the other variants; it reads the fields and returns without side effects.
    /// </summary>
    public string GetItemDescription18()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                // Skill text takes no arguments, so a placeholder inside it would be shown
                // literally rather than filled.
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns what every other description method returns for this asset.
    /// </summary>
    public string GetItemDescription19()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // A {0:P0} item in the localized text would show value 0.25 as 25 with the
                // culture's percent symbol.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Same switch and same terms as GetItemDescription01.
    /// </summary>
    public string GetItemDescription20()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        // An empty result here means type matched none of Damange, Health, Skill or Support.
        return string.Empty;
    }
    /// <summary>
    /// Identical in result to the other variants.
    /// </summary>
    public string GetItemDescription21()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // Value 0 is still formatted, giving the damage text with 0, not the empty
                // fallback.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Shares the switch of every sibling; only the method name differs.
    /// </summary>
    public string GetItemDescription22()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                // Support text is not passed through string.Format, so braces in it need no
                // escaping.
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Output equals GetItemDescription01's for any field values.
    /// </summary>
    public string GetItemDescription23()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                // A negative health value such as -10 is formatted as -10 with no clamping.
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Same description logic as the other numbered methods.
    /// </summary>
    public string GetItemDescription24()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                // A Skill asset's value field never appears in its text.
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns the same string as its siblings.
    /// </summary>
    public string GetItemDescription25()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // Damage text is rebuilt by string.Format on every call.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Same switch as GetItemDescription01 over the same fields.
    /// </summary>
    public string GetItemDescription26()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        // Only a type outside the four handled categories reaches this return.
        return string.Empty;
    }
    /// <summary>
    /// Matches every sibling's output.
    /// </summary>
    public string GetItemDescription27()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // Whole values print without decimals, so 250 renders as 250.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Same body and result as the other variants.
    /// </summary>
    public string GetItemDescription28()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                // Health text uses the current culture at call time, so switching culture changes
                // the number's separators on the next call.
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns the same text as GetItemDescription01.
    /// </summary>
    public string GetItemDescription29()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                // Skill text is independent of value, so it only changes when the localization
                // term itself does.
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Identical switch; type alone chooses the branch.
    /// </summary>
    public string GetItemDescription30()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // A fractional value like 0.5 prints as 0.5 under a period-decimal culture.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Same output as the other description methods.
    /// </summary>
    public string GetItemDescription31()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                // Support returns before any formatting, so no culture setting affects this text.
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Gives what GetItemDescription01 gives for the same asset.
    /// </summary>
    public string GetItemDescription32()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        // Callers get string.Empty, not an exception, for a type without a case.
        return string.Empty;
    }
    /// <summary>
    /// Same logic as its siblings.
    /// </summary>
    public string GetItemDescription33()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // {0:0.##} in the localized text would show 2 as 2 and 2.5 as 2.5, dropping
                // unneeded zeros.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns the same string as the other variants.
    /// </summary>
    public string GetItemDescription34()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                // Health value 100 renders as 100; no suffix or unit is added by this code.
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Identical to GetItemDescription01 in every branch.
    /// </summary>
    public string GetItemDescription35()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                // Returns the Skill term without formatting, so its text is fixed per language.
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Same switch and result as the siblings.
    /// </summary>
    public string GetItemDescription36()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // The number goes wherever {0} sits, so each language can place it before or after
                // the words.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Output equals that of the other description methods.
    /// </summary>
    public string GetItemDescription37()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        // An unhandled type yields an empty string rather than a placeholder message.
        return string.Empty;
    }
    /// <summary>
    /// Same body as GetItemDescription01.
    /// </summary>
    public string GetItemDescription38()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // Repeating {0} twice in the localized text inserts value twice, which
                // string.Format accepts.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns the same text as its siblings.
    /// </summary>
    public string GetItemDescription39()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                // Health formatting shares the damage rules; only the term differs.
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Same switch over type as every other variant.
    /// </summary>
    public string GetItemDescription40()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                // Skill and Support both skip string.Format and return their terms directly.
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Identical output to GetItemDescription01.
    /// </summary>
    public string GetItemDescription41()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        // Empty is returned, not null, when no case matches.
        return string.Empty;
    }
    /// <summary>
    /// Same logic as the siblings.
    /// </summary>
    public string GetItemDescription42()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                // With value 7 and text holding {0}, the result contains 7 where the placeholder
                // stood.
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        return string.Empty;
    }
    /// <summary>
    /// Last of the identical variants; its result equals GetItemDescription01's for every field
    /// state.
    /// </summary>
    public string GetItemDescription43()
    {
        switch (type)
        {
            case UpgradeCategory.Damange:
                return string.Format(I2.Loc.ScriptLocalization.item_damage, value);
            case UpgradeCategory.Health:
                return string.Format(I2.Loc.ScriptLocalization.item_health, value);
            case UpgradeCategory.Skill:
                return I2.Loc.ScriptLocalization.item_skill;
            case UpgradeCategory.Support:
                return I2.Loc.ScriptLocalization.item_support;
        }
        // As in every variant, a type with no case falls through to an empty string.
        return string.Empty;
    }
}
