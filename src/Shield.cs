/*
 * Tracks a shield's remaining health, starting it at the serialized maximum on first read and
 * copying each write to an optional slider. Hit subtracts damage through the Health property and
 * deactivates the object once health is zero or less.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ダメージを受けると体力が減り、体力が尽きると消える盾。
/// </summary>
public class Shield : MonoBehaviour, IDamageable
{
  // ------------------------------------------
  // フィールド
  // ------------------------------------------
  /// <summary>
  /// 盾の初期体力。
  /// </summary>
  [SerializeField]
  private float maxHealthPoint;
 
  /// <summary>
  /// 残体力を表示するスライダー。
  /// </summary>
  [SerializeField]
  private Slider hpSlider;
 
  /// <summary>
  /// 現在の残体力。
  /// </summary>
  private float healthPoint = float.NegativeInfinity;
  
  // ----------------------------------------------
  // プロパティ
  // ----------------------------------------------
  /// <summary>
  /// 現在の残体力。
  /// </summary>
  public float Health {
    get {
      // 体力の初回取得時は、初期体力に設定する。
      if (healthPoint == float.NegativeInfinity) {
        healthPoint = maxHealthPoint;
      }
      
      return healthPoint;
    }
    set {
      // 現在体力が初期体力を超えないようにする。
      healthPoint = Mathf.Min(value, maxHealthPoint);

      if (hpSlider != null) {
        // The range is set before the value so the slider does not clamp the new health against an
        // outdated maximum.
        hpSlider.maxValue = maxHealthPoint;
        hpSlider.value = healthPoint;
      }
    }
  }
  
  public void Hit(float addValue)
  {
    // The read starts health at the maximum if unset, e.g. max 100 and hit 30 leaves 70.
    Health -= addValue;
    // Exactly zero also counts as destroyed.
    if (Health <= 0)
    {
      this.gameObject.SetActive (false);
    }
  }
}
