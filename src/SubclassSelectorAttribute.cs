/*
 * Method-only attribute that records the base Type given to its constructor.
 */
using System;
using UnityEngine;
[AttributeUsage(AttributeTargets.Method)]
public class SubclassSelectorAttribute : PropertyAttribute
{
    public Type BaseType;
    public SubclassSelectorAttribute(Type baseType)
    {
        this.BaseType= baseType;
    }
}
