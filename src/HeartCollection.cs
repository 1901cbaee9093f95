/// <summary>
/// A pooled heart (or triple heart) placed on a unit's lane.
/// </summary>
public class HeartCollection : PoolableObject
{
}
