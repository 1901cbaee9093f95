/// <summary>
/// Ids of a character's states (its forms).
/// </summary>
public class eCharacterStateId : TypeSafeEnum
{
    public static readonly eCharacterStateId BOT_MODE = new eCharacterStateId("BOT_MODE");
    public static readonly eCharacterStateId SPECIAL_MODE = new eCharacterStateId("SPECIAL_MODE");
    public static readonly eCharacterStateId VEHICULE_MODE = new eCharacterStateId("VEHICULE_MODE");

    protected eCharacterStateId(string value) : base(value)
    {
    }
}
