/// <summary>
/// Ids of the gameplay states, in the order a level runs them.
/// </summary>
public class eGamePlayStateID : TypeSafeEnum
{
    public static readonly eGamePlayStateID INTRO = new eGamePlayStateID("INTRO");
    public static readonly eGamePlayStateID PLAY = new eGamePlayStateID("PLAY");
    public static readonly eGamePlayStateID OUTRO = new eGamePlayStateID("OUTRO");

    protected eGamePlayStateID(string value) : base(value)
    {
    }
}
