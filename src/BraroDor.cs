/*
 * Maps float and bool values, which can be set each frame, onto the inherited sprite. LateUpdate
 * rounds the animated id into SpriteId, pushes m_Alpha through SetAlpha only when it changed, and
 * toggles the Renderer against m_EnabledThreshold, each only while its IsAnimating flag is set.
 */
using UnityEngine;

public class BraroDor : LandanoSprite
{
	[SerializeField]
	[HideInInspector]
	protected bool m_IsAnimatingSpriteId;

	[SerializeField]
	[HideInInspector]
	protected float m_AnimationSpriteId;

	[SerializeField]
	[HideInInspector]
	protected bool m_IsAnimatingAlpha;

	[SerializeField]
	[HideInInspector]
	protected bool m_IsAnimatingRenderer;

	[SerializeField]
	[HideInInspector]
	protected float m_IsRendererEnabled = 1f;

	private Renderer m_Renderer;

	public float m_EnabledThreshold = 0.5f;

	/// <summary>
	/// NaN is unequal to every value, so the first LateUpdate with alpha animation on always calls
	/// SetAlpha.
	/// </summary>
	protected float m_PrevAlpha = float.NaN;

	// field and properties

	public bool IsAnimatingSpriteId
	{
		get
		{
			return this.m_IsAnimatingSpriteId;
		}
		set
		{
			this.m_IsAnimatingSpriteId = value;
		}
	}

	public float AnimationSpriteId
	{
		get
		{
			return this.m_AnimationSpriteId;
		}
		set
		{
			this.m_AnimationSpriteId = value;
			// This setter truncates but LateUpdate rounds, so 2.6 gives SpriteId 2 here, then 3 at
			// the next LateUpdate if animating.
			base.SpriteId = (int)value;
		}
	}

	public bool IsAnimatingAlpha
	{
		get
		{
			return this.m_IsAnimatingAlpha;
		}
		set
		{
			this.m_IsAnimatingAlpha = value;
		}
	}

	public bool IsAnimatingRenderer
	{
		get
		{
			return this.m_IsAnimatingRenderer;
		}
		set
		{
			this.m_IsAnimatingRenderer = value;
		}
	}

	public float IsRendererEnabled
	{
		get
		{
			// Reads the renderer's actual state, not m_IsRendererEnabled, so setting 0.7 reads
			// back as 1.
			return (!this.Renderer.enabled) ? 0f : 1f;
		}
		set
		{
			this.m_IsRendererEnabled = value;
			// With the default threshold 0.5, exactly 0.5 enables the renderer and 0.49 disables
			// it.
			this.Renderer.enabled = (this.m_IsRendererEnabled >= this.m_EnabledThreshold);
		}
	}

	private Renderer Renderer
	{
		get
		{
			if (this.m_Renderer == null)
			{
				this.m_Renderer = base.GetComponent<Renderer>();
			}
			return this.m_Renderer;
		}
	}

	protected virtual void LateUpdate()
	{
		if (this.m_IsAnimatingSpriteId)
		{
			base.SpriteId = Mathf.RoundToInt(this.m_AnimationSpriteId);
		}
		if (this.m_IsAnimatingAlpha && this.m_PrevAlpha != this.m_Alpha)
		{
			this.m_PrevAlpha = this.m_Alpha;
			base.SetAlpha(this.m_Alpha);
		}
		if (this.m_IsAnimatingRenderer)
		{
			this.Renderer.enabled = (this.m_IsRendererEnabled >= this.m_EnabledThreshold);
		}
	}
}
