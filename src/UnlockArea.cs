/*
 * Declares a serializable dictionary type that maps integer keys to GameObjects.
 */
using System;
using UnityEngine;

[Serializable]
public class UnlockArea : SerializableDictionaryBase<int, GameObject>
{

}
