using System;
using UnityEngine;

/// <summary>
/// Marks a string field that holds a member of a TypeSafeEnum type (the inspector lists its
/// members).
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class TypeSafeEnumAttribute : PropertyAttribute
{
    #region members
    protected readonly Type m_EnumType;
    #endregion

    public TypeSafeEnumAttribute(Type enumType)
    {
        m_EnumType = enumType;
    }
}
