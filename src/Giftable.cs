/*
 * Abstract gift asset; each subclass supplies its own icon, label and claim action.
 */
using UnityEngine;

public abstract class Giftable : ScriptableObject {
    public abstract Sprite GetIcon();
    public abstract string GetLabel();
    public abstract void Claim();
}
