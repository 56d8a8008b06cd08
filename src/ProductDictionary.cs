/*
 * Declares a serializable dictionary type that maps string keys to int values.
 */
using System;
using UnityEngine;

[Serializable]
public class ProductDictionary : SerializableDictionaryBase<string, int>
{

}
