/*
 * Declares an empty abstract base class that has no members.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public abstract class ObjectBase {
}
