/// <summary>
/// Ids of the incidents special events can launch.
/// </summary>
public class eSpecialEventIncidents : TypeSafeEnum
{
    protected eSpecialEventIncidents(string value) : base(value)
    {
    }
}
