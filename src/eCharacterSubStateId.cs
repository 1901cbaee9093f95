/// <summary>
/// Ids of the sub-states a character state runs through.
/// </summary>
public class eCharacterSubStateId : TypeSafeEnum
{
    public static readonly eCharacterSubStateId RUNNING = new eCharacterSubStateId("RUNNING");
    public static readonly eCharacterSubStateId JUMPING = new eCharacterSubStateId("JUMPING");
    public static readonly eCharacterSubStateId TRANSFORMING = new eCharacterSubStateId("TRANSFORMING");

    protected eCharacterSubStateId(string value) : base(value)
    {
    }
}
