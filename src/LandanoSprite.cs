using UnityEngine;

/// <summary>
/// A sprite drawn from an atlas: it keeps which sprite of its LandanoSpriteAtlasData it shows,
/// with its colour and alpha.
/// </summary>
public class LandanoSprite : MonoBehaviour
{
	/// <summary>
	/// Shorter screen side the 1x atlas resolution is drawn for (1024 x 768 screens).
	/// </summary>
	protected const float REFERENCE_SCREEN_SIZE = 768f;

	[SerializeField]
	protected LandanoSpriteAtlasData m_AtlasData;

	[SerializeField]
	protected int m_SpriteId;

	[SerializeField]
	protected Color m_Color = Color.white;

	[SerializeField]
	protected float m_Alpha = 1f;

	private MeshRenderer m_MeshRenderer;

	// field and properties

	/// <summary>
	/// Scale of the screen against the 1x resolution, used to pick the atlas resolution.
	/// </summary>
	public static float ScreenScale
	{
		get
		{
			return Mathf.Min(Screen.width, Screen.height) / REFERENCE_SCREEN_SIZE;
		}
	}

	public LandanoSpriteAtlasData AtlasData
	{
		get
		{
			return this.m_AtlasData;
		}
		set
		{
			this.m_AtlasData = value;
		}
	}

	public int SpriteId
	{
		get
		{
			return this.m_SpriteId;
		}
		set
		{
			this.m_SpriteId = value;
		}
	}

	public MeshRenderer MeshRenderer
	{
		get
		{
			if (this.m_MeshRenderer == null)
			{
				this.m_MeshRenderer = base.GetComponent<MeshRenderer>();
			}
			return this.m_MeshRenderer;
		}
	}

	public Color color
	{
		get
		{
			return this.m_Color;
		}
		set
		{
			this.m_Color = value;
		}
	}

	/// <summary>
	/// Index of the named sprite in the atlas, or -1 when the atlas has no sprite of that name.
	/// </summary>
	public int GetSpriteIdFromName(string spriteName)
	{
		return this.m_AtlasData.Sprites.IndexOf(spriteName);
	}

	public void SwitchSprite(string spriteName)
	{
		this.SpriteId = this.GetSpriteIdFromName(spriteName);
	}

	/// <summary>
	/// Applies alpha to the sprite's colour.
	/// </summary>
	public void SetAlpha(float alpha)
	{
		this.m_Alpha = alpha;
		this.m_Color.a = alpha;
	}
}
