using System.Collections.Generic;
using UnityEngine;

public class LandanoSpriteAtlasData : MonoBehaviour
{
	protected const int INVALID_RESOLITION_INDEX = -1;

	[SerializeField]
	protected string m_AtlasName;

	private AssetBundle m_SourceBundle;

	[SerializeField]
	private string m_CreatedVersion;

	[SerializeField]
	private string m_GeneratedVersion;

	[SerializeField]
	protected List<AtlasDataResolution> m_Resolutions = new List<AtlasDataResolution>();

	[SerializeField]
	protected List<string> m_Sprites = new List<string>();

	private int m_CurrentResolutionIndex = INVALID_RESOLITION_INDEX;

	// field and properties

	public string AtlasName
	{
		get
		{
			return this.m_AtlasName;
		}
		set
		{
			this.m_AtlasName = value;
		}
	}

	public int SpriteCount
	{
		get
		{
			return this.m_Sprites.Count;
		}
	}

	public AssetBundle SourceBundle
	{
		get
		{
			return this.m_SourceBundle;
		}
		set
		{
			this.m_SourceBundle = value;
		}
	}

	public string CreatedVersion
	{
		get
		{
			return this.m_CreatedVersion;
		}
		set
		{
		}
	}

	public string GeneratedVersion
	{
		get
		{
			return this.m_GeneratedVersion;
		}
		set
		{
		}
	}

	public List<AtlasDataResolution> Resolutions
	{
		get
		{
			return this.m_Resolutions;
		}
	}

	public List<SpriteData> SpriteDataList
	{
		get
		{
			return this.GetCurrentResolutionSpriteDatas();
		}
	}

	public List<string> Sprites
	{
		get
		{
			return this.m_Sprites;
		}
	}

	public SpriteData GetSpriteDataByIndex(int index)
	{
		return this.GetSpriteDataByIndex(this.m_Resolutions.Count - 1, index);
	}

	/// <summary>
	/// Index selects a name from m_Sprites, which is then looked up in that resolution's
	/// dictionary; an unknown name throws.
	/// </summary>
	public SpriteData GetSpriteDataByIndex(int resolution, int index)
	{
		return this.m_Resolutions[resolution].SpriteDataList[this.m_Sprites[index]];
	}

	/// <summary>
	/// Caches the chosen resolution on first use, so later changes to LandanoSprite.ScreenScale are
	/// not picked up here.
	/// </summary>
	public virtual SpriteData GetCurrentResolutionSpriteDataByIndex(int index)
	{
		if (this.m_CurrentResolutionIndex == INVALID_RESOLITION_INDEX)
		{
			this.m_CurrentResolutionIndex = this.GetCurrentResolutionIndex();
		}
		return this.m_Resolutions[this.m_CurrentResolutionIndex].SpriteDataList[this.m_Sprites[index]];
	}

	public virtual List<SpriteData> GetCurrentResolutionSpriteDatas()
	{
		// Values is the serialized list, filled only by OnBeforeSerialize, not the live
		// dictionary.
		return this.m_Resolutions[this.GetCurrentResolutionIndex()].SpriteDataList.Values;
	}

	/// <summary>
	/// Outside play mode this always returns the last resolution.
	/// </summary>
	public virtual int GetCurrentResolutionIndex()
	{
		// Resolutions are expected in descending scale order, as AssetResolution sorts them; an
		// empty list gives -1.
		int result = this.m_Resolutions.Count - 1;
		if (Application.isPlaying)
		{
			// Walks up from the smallest scale and keeps the largest scale still at or below
			// ScreenScale, stopping at the first that is too large. With scales 4, 2, 1 and
			// ScreenScale 2.5, index 0 fails and breaks, leaving index 1 (scale 2).
			for (int i = this.m_Resolutions.Count - 1; i >= 0; i--)
			{
				if (LandanoSprite.ScreenScale >= this.m_Resolutions[i].Scale)
				{
					result = i;
				}
				else
				{
					break;
				}
			}
		}
		return result;
	}
}
