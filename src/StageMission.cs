/*
 * System supplies the Serializable attribute and string.Format, which every text method below uses
 * to put the value into a localized template.
 */
using System;
using I2.Loc;
using UnityEngine;

/// <summary>
/// Serializable lets Unity store and show the two public fields. Each text method only reads them,
/// so results depend on nothing but the stored type and value.
/// </summary>
[Serializable]
public struct StageMission
{
	/// <summary>
	/// Chooses the switch branch in every text method. Any enum member other than KillTotal, HPPC,
	/// KillPC or Target falls to the default branch and yields an empty string rather than
	/// throwing.
	/// </summary>
	public StageMissionType type;

	/// <summary>
	/// Acts as the {0} argument for the kill, health and percent templates, and as the comparison
	/// input for HPPC. It is boxed as a float and formatted with the current culture, so 12.5 may
	/// appear as "12,5" in some locales.
	/// </summary>
	public float value;
/// <summary>
/// Builds the text with the same rules as GetMissionText, except that HPPC switches to the survive
/// text at or below 184. For example, 184 gives the survive text, while 184.5 formats the health
/// template with 184.5. A NaN value fails the comparison and reaches the health template.
/// </summary>
public string GetMissionTextVariant1() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 184f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// The HPPC cutoff here is 632, and every other branch matches GetMissionText. For example, 600
/// returns the survive text, and 700 gives the health template filled with 700.
/// </summary>
public string GetMissionTextVariant2() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 632f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// This uses the same 184 cutoff as Variant1, so both return equal strings for any type and value.
/// For example, HPPC 150 returns the survive text.
/// </summary>
public string GetMissionTextVariant3() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 184f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// HPPC values up to and including 1250 give the survive text. For example, 1250 returns survive,
/// while 1251 formats the health template.
/// </summary>
public string GetMissionTextVariant4() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1250f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// The HPPC cutoff is 1938, with the other branches unchanged. For example, 1000 returns survive,
/// and 2000 yields the health template with 2000.
/// </summary>
public string GetMissionTextVariant5() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1938f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 205. Because the test is &lt;=, exactly 205 still returns the survive text,
/// while 205.01 switches to the health template.
/// </summary>
public string GetMissionTextVariant6() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 205f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// HPPC values at or below 1830 return the survive text. For example, 1900 is above the cutoff and
/// fills the health template with 1900.
/// </summary>
public string GetMissionTextVariant7() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1830f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 1481, one below Variant40's 1482. Only values in the range (1481, 1482] get
/// different results from the two methods.
/// </summary>
public string GetMissionTextVariant8() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1481f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses the same 1250 cutoff as Variant4, so the two agree for every input. For example, 1300
/// yields the health template with 1300.
/// </summary>
public string GetMissionTextVariant9() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1250f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Values up to and including 335 return the survive text. For example, 300 returns survive, and
/// 400 returns the health template with 400.
/// </summary>
public string GetMissionTextVariant10() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 335f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// HPPC compares against 671. For example, 671 returns survive, and 672 formats the health
/// template.
/// </summary>
public string GetMissionTextVariant11() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 671f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 443. For example, 50 returns the survive text, and 500 returns the health
/// template with 500.
/// </summary>
public string GetMissionTextVariant12() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 443f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// HPPC switches to the health template only above 906. For example, 906 still returns survive.
/// </summary>
public string GetMissionTextVariant13() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 906f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 1798. For example, 1798.5 exceeds it and returns the health template with
/// 1798.5.
/// </summary>
public string GetMissionTextVariant14() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1798f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// HPPC values at or below 1591 return the survive text. For example, 1600 formats the health
/// template.
/// </summary>
public string GetMissionTextVariant15() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1591f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 808. For example, 800 returns survive, and 900 returns the health template with
/// 900.
/// </summary>
public string GetMissionTextVariant16() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 808f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Maps the mission to display text. KillTotal, KillPC and HPPC above zero insert the value into a
/// localized template, and Target returns the boss text, which ignores the value. HPPC at zero or
/// below returns the survive text without formatting. For example, HPPC 0 gives the survive text,
/// and HPPC 25 gives the health template with 25. This is the only method here whose HPPC cutoff is
/// 0; every other method repeats this switch with a different cutoff.
/// </summary>
public string GetMissionText() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 0f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 896. For example, 896 returns survive, and 897 returns the health template.
/// </summary>
public string GetMissionTextVariant18() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 896f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// HPPC values up to and including 857 return survive. For example, 860 formats the health template
/// with 860.
/// </summary>
public string GetMissionTextVariant19() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 857f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 1182. For example, 1000 returns survive, and 1200 returns the health template
/// with 1200.
/// </summary>
public string GetMissionTextVariant20() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1182f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// HPPC compares against 351. For example, 351 returns survive, and 351.5 returns the health
/// template.
/// </summary>
public string GetMissionTextVariant21() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 351f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 876. For example, 900 is above it and yields the health template with 900.
/// </summary>
public string GetMissionTextVariant22() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 876f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// HPPC values at or below 1311 give survive. For example, 1312 formats the health template.
/// </summary>
public string GetMissionTextVariant23() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1311f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 1069. For example, 1069 returns survive, and 1100 returns the health template
/// with 1100.
/// </summary>
public string GetMissionTextVariant24() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1069f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses the lowest positive cutoff here, 72. For example, 72 returns survive, and 80 already
/// returns the health template with 80.
/// </summary>
public string GetMissionTextVariant25() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 72f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// HPPC compares against 1575. For example, 1500 returns survive, and 1600 yields the health
/// template.
/// </summary>
public string GetMissionTextVariant26() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1575f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 1211. For example, 1211 returns survive, and 1212 formats the health template.
/// </summary>
public string GetMissionTextVariant27() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1211f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// HPPC values at or below 178 return survive. For example, 180 yields the health template with
/// 180.
/// </summary>
public string GetMissionTextVariant28() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 178f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 1369. For example, 1400 is above it and returns the health template with 1400.
/// </summary>
public string GetMissionTextVariant29() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1369f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// HPPC compares against 1735. For example, 1735 returns survive, and 1736 returns the health
/// template.
/// </summary>
public string GetMissionTextVariant30() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1735f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 1750. For example, 1740 returns survive, and 1760 returns the health template
/// with 1760.
/// </summary>
public string GetMissionTextVariant31() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1750f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// HPPC values up to and including 724 return survive. For example, 725 formats the health
/// template.
/// </summary>
public string GetMissionTextVariant32() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 724f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 741. For example, 741 returns survive, and 750 returns the health template with
/// 750.
/// </summary>
public string GetMissionTextVariant33() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 741f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses the highest cutoff here, 1978. For example, 1978 returns survive, and 1979 formats the
/// health template.
/// </summary>
public string GetMissionTextVariant34() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1978f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// HPPC compares against 746. For example, 746 returns survive, and 747 returns the health
/// template.
/// </summary>
public string GetMissionTextVariant35() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 746f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 1517. For example, 1500 returns survive, and 1520 returns the health template
/// with 1520.
/// </summary>
public string GetMissionTextVariant36() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1517f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// HPPC values at or below 815 return survive. For example, 816 yields the health template with
/// 816.
/// </summary>
public string GetMissionTextVariant37() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 815f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 1273. For example, 1273 returns survive, and 1300 returns the health template
/// with 1300.
/// </summary>
public string GetMissionTextVariant38() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1273f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// HPPC compares against 639. For example, 639 returns survive, and 640 formats the health
/// template.
/// </summary>
public string GetMissionTextVariant39() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 639f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 1482. For example, 1481.5 returns survive here but the health template from
/// Variant8.
/// </summary>
public string GetMissionTextVariant40() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 1482f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
/// <summary>
/// Uses a cutoff of 678. For example, 678 returns survive, and 679 returns the health template with
/// 679. The other branches match GetMissionText.
/// </summary>
public string GetMissionTextVariant41() { switch (type) { case StageMissionType.KillTotal: return string.Format(ScriptLocalization.mission_kill, value); case StageMissionType.HPPC: if (value <= 678f) { return ScriptLocalization.mission_survive; } return string.Format(ScriptLocalization.mission_health, value); case StageMissionType.KillPC: return string.Format(ScriptLocalization.mission_percent_kill, value); case StageMissionType.Target: return ScriptLocalization.mission_boss; default: return string.Empty; } }
}
