using System;

/// <summary>
/// Serialized holder of the textures the atlas builder packs.
/// </summary>
[Serializable]
public class LandanoSpriteAtlasBuilderTextureListContainer
{
}
