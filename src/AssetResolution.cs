/*
 * Defines the abstract, Unity-serializable base for one output resolution, holding a scale, a
 * maximum atlas size, a dicing size and an enabled flag. Resolutions sort by scale, largest first,
 * and `==` treats two resolutions as equal when their scales match.
 */
using System;
using UnityEngine;

/// <summary>
/// Base class to inherit from in order to add a new supported resolution.
/// </summary>
[Serializable]
public abstract class AssetResolution : IComparable
{
    #region Constants 

    public const	int		DEFAULT_TEXTURE_MAXIMUM_SIZE	= 1024;
    public const	int		DEFAULT_DICING_SIZE				= 64 ;
    #endregion

    #region Protected attributes
    [SerializeField] [HideInInspector] protected float 	m_Scale 		= 1f;
    [SerializeField] [HideInInspector] protected int 	m_MaxAtlasSize 	= DEFAULT_TEXTURE_MAXIMUM_SIZE;
    [SerializeField] [HideInInspector] protected int 	m_DicingSize 	= DEFAULT_DICING_SIZE;
    [SerializeField] [HideInInspector] protected bool    m_IsEnabled    = true;
    #endregion
    #region Accessors
    /// <summary>
    /// The setter ignores zero and negative values and keeps the previous scale, so `Scale = 0`
    /// leaves it at 1.
    /// </summary>
    public float Scale				{ get { return this.m_Scale; 		} set { if (value > 0f) this.m_Scale = value; } 				}
    public int 	 MaxAtlasSize		{ get { return this.m_MaxAtlasSize; } set { this.m_MaxAtlasSize = value; } }
    /// <summary>
    /// The setter ignores values of 1 or less, so the dicing size always stays at least 2.
    /// </summary>
    public int 	 DicingSize			{ get { return this.m_DicingSize; 	} set { if (value > 1) this.m_DicingSize = value; } 			}
    public bool  IsEnabled			{ get { return this.m_IsEnabled; 		} set { this.m_IsEnabled = value; } }
    #endregion
    #region Public methods
    public override string ToString()
    {
        // For example, a scale of 2 gives "@2x" and 0.5 gives "@0.5x". The number is formatted
        // with the current culture.
        return "@" + this.m_Scale + "x";
    }

    public int CompareTo(object other)
    {
        AssetResolution	otherRes	= other as AssetResolution;
        // The comparison is negated so that sorting puts larger scales first: comparing 2 with 1
        // gives -1, so @2x sorts before @1x.
        return -this.m_Scale.CompareTo(otherRes.Scale);
    }

    public static bool operator == (AssetResolution a, AssetResolution b)
    {
        // Two non-null resolutions are equal when their scales match exactly. Otherwise they are
        // equal only when both are null.
        if (!ReferenceEquals(a, null) && !ReferenceEquals (b, null))
            return a.Scale == b.Scale;
        return ReferenceEquals(a, null) && ReferenceEquals(b, null);
    }

    public static bool operator != (AssetResolution a, AssetResolution b)
    {
        return !(a == b);
    }

    public override bool Equals(object obj) 
    {
        return base.Equals(obj);
    }

    public override int GetHashCode() 
    {
        return base.GetHashCode();
    }
    #endregion
}
