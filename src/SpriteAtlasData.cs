/*
 * Holds per-scale sprite geometry for an atlas: each AtlasDataResolution pairs a scale with a
 * name-keyed dictionary of SpriteData, which carries vertices, UVs, material and anchor for one
 * sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class DictionaryStringSpriteData : LandanoSpriteDictionary<string, SpriteData>
{
}

[Serializable]
public class AtlasDataResolution
{
	[SerializeField]
	private float m_Scale = 1f;

	[SerializeField]
	private DictionaryStringSpriteData m_SpriteDataList = new DictionaryStringSpriteData();

	// field and properties

	public DictionaryStringSpriteData SpriteDataList
	{
		get
		{
			return this.m_SpriteDataList;
		}
	}

	public float Scale
	{
		get
		{
			return this.m_Scale;
		}
		set
		{
			this.m_Scale = value;
		}
	}

	public AtlasDataResolution(float scale)
	{
		this.m_Scale = scale;
	}

	public void ClearData()
	{
		this.m_SpriteDataList.Clear();
	}

	public override string ToString()
	{
		// A scale of 2 prints as @2x.
		return "@" + this.m_Scale + "x";
	}
}

[Serializable]
public class SpriteData
{
	public string name;

	public Vector3[] vertices;

	public Vector2[] uvs;

	public string material;

	public string sourceTextureGUID;

	public LandanoSpriteAtlasBuilderTextureInfo.eSpriteAnchor anchor;

	/// <summary>
	/// The default six indices form two triangles over four vertices, 0-3-1 and 2-3-0.
	/// </summary>
	public int[] indices = new int[] { 0, 3, 1, 2, 3, 0 };
}
