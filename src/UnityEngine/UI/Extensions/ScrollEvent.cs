/*
 * A serializable UnityEvent that passes an int, so listeners can be assigned in the Inspector.
 */
using System;

namespace UnityEngine.UI.Extensions
{
    [Serializable]
    public class ScrollEvent : UnityEngine.Events.UnityEvent<int>
    {
    }
}
