/*
 * Plain value record holding a name, a numeric amount, a level and an unlocked flag.
 */
using UnityEngine;

public struct PlayerRecord
{
    public string Name;

    public double Amount;

    public int Level;

    public bool IsUnlocked;
}
