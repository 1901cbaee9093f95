using System;

/// <summary>
/// A resolution the atlas builder generates the atlas at.
/// </summary>
[Serializable]
public class AtlasBuilderResolution : AssetResolution
{
}
