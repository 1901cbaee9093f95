using System.Collections.Generic;
using TelraTia.BelnoTra;
using TelraTia.BelnoTra.Styles;
using UnityEngine;
using UnityEngine.UI;

namespace TelraTia.RateThisApp
{
  /// <summary>
  /// Component that holds stars for the RateThisApp Prompt
  /// </summary>
  public class RateThisAppPromptStars : MonoBehaviour, IBUIStylable<BUIStyleResource>
  {

    //------------------------------------------------------------------------/
    // Fields
    //------------------------------------------------------------------------/
    #region Fields

    [SerializeField]
    private List<BUIImage> m_Images;

    /// <summary>
    /// Kept only for applying colours. Setting a new style replaces it.
    /// </summary>
    private BUIStyleResource m_Style;

    #endregion // Fields

    //------------------------------------------------------------------------/
    // Methods
    //------------------------------------------------------------------------/
    #region Methods

    /// <summary>
    /// Awake - deactivate yourself so you are not enabled
    /// before another component addresses the stars
    /// </summary>
    private void Awake()
    {
      // Awake runs only the first time the object becomes active. This means hiding here keeps the
      // stars off until another component activates them, and they stay shown afterwards.
      gameObject.SetActive(false);
    }
    #endregion // Methods

    //------------------------------------------------------------------------/
    // Properties
    //------------------------------------------------------------------------/
    #region Properties

    public BUIStyleResource Style { set { SetStyle(value); } }

    #endregion //Properties

    //------------------------------------------------------------------------/
    // Private and Protected
    //------------------------------------------------------------------------/
    #region Private and Protected

    /// <summary>
    /// Set the color of the Images
    /// </summary>
    /// <param name="images">list of images to modify</param>
    /// <param name="color">color to set</param>
    private static void SetColor(IList<BUIImage> images, Color color)
    {
      // A null list or null entries are skipped, so a partly wired prefab does not throw.
      if (images != null)
      {
        for (int i = 0; i < images.Count; ++i)
        {
          BUIImage image = images[i];
          if (image != null)
          {
            // Zero duration applies the colour at once instead of fading over several frames.
            image.CrossFadeColor(color, 0, true, true);
          }
        }
      }
    }

    /// <summary>
    /// Set the BUIStyle used for this component
    /// </summary>
    /// <param name="style">style to apply</param>
    private void SetStyle(BUIStyleResource style)
    {
      // A null style is stored but leaves the current image colours unchanged.
      m_Style = style;

      if (m_Style != null)
      {
        // Every star takes the style's primary colour. No per-star colours are kept.
        SetColor(m_Images, m_Style.PrimaryColor);
      }
    }
    #endregion // Private and Protected
  }
}
