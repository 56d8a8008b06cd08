/*
 * Extends LevelData with an inspector-set unlock level, counted from zero.
 */
using UnityEngine;

[CreateAssetMenu(menuName="Custom/Special Level")]
public class SpecialLevelData : LevelData
{
    [Header("Unlock level (start from 0)")]
    public int unlockLevel;
}
