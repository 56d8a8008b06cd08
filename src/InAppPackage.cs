/*
 * A Unity asset, creatable from the editor's Create menu, holding one package's thumbnail, value,
 * price text and product ID.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/In App Package")]
public class InAppPackage : ScriptableObject
{
    public Sprite thumbnail;
    public int value; 
    public string price; 
    public string productId;
}
