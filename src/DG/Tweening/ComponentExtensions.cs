using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Extension methods for components
    /// </summary>
    public static class ComponentExtensions
    {
        /// <summary>
        /// Returns whether the component is of type T
        /// </summary>
        public static bool IsOfType<T>(this Component component)
        {
            // Null components yield false; derived classes and implemented interfaces also match
            // T.
            return component is T;
        }
    }
}
