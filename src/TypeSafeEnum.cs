/// <summary>
/// Base of the string enums: each member is a static readonly instance whose value is its own
/// name, and converts implicitly to that string so it compares with plain string ids.
/// </summary>
public class TypeSafeEnum
{
    #region members
    protected readonly string m_Value;
    #endregion

    #region constructor
    protected TypeSafeEnum(string value)
    {
        m_Value = value;
    }
    #endregion

    #region methods
    public override string ToString()
    {
        return m_Value;
    }

    public static implicit operator string(TypeSafeEnum value)
    {
        return ReferenceEquals(value, null) ? null : value.m_Value;
    }
    #endregion
}
