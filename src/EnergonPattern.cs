/// <summary>
/// A pooled pattern of energon shards placed on a unit's lane.
/// </summary>
public class EnergonPattern : PoolableObject
{
}
