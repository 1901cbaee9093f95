using TelraTia.BelnoTra.Styles;
using UnityEngine;

/// <summary>
/// special RateThisAppView component subclassed from View
/// </summary>
public class RateThisAppView : View
{

  //------------------------------------------------------------------------/
  // Fields
  //------------------------------------------------------------------------/
  #region Fields

  [SerializeField]
  protected GameObject m_StarsContainer;
  [SerializeField]
  protected GameObject m_Message;
  [SerializeField]
  protected UIButton m_RemindLater;

  /// <summary>
  /// World-space position given to the message in Awake. Left at zero, it moves the message to the
  /// world origin.
  /// </summary>
  [SerializeField]
  protected Vector3 NewPosition = Vector3.zero;

  #endregion // Fields

  //------------------------------------------------------------------------/
  // Methods
  //------------------------------------------------------------------------/
  #region Methods

  /// <summary>
  /// Awake
  /// </summary>
  protected override void Awake()
  {
    // Lets View finish its own setup before the stars are hidden.
    base.Awake();

    // make sure we don't show the stars until an event triggers it from the RateThisAppManager
    if (m_StarsContainer != null)
    {
      m_StarsContainer.gameObject.SetActive(false);
      // Runs only when a stars container is assigned, and then m_Message must be assigned too or
      // this throws.
      m_Message.transform.position = NewPosition;
    }

  }

  /// <summary>
  /// Calls from View. Provides an override point.
  /// </summary>
  protected override void OnViewOpened()
  {
    base.OnViewOpened();
  }

  /// <summary>
  /// Calls from View. Provides an override point
  /// </summary>
  protected override void OnViewClosed()
  {
    base.OnViewClosed();
  }

  #endregion // Methods

  //------------------------------------------------------------------------/
  // Properties
  //------------------------------------------------------------------------/
  #region Properties
  #endregion //Properties

  //------------------------------------------------------------------------/
  // Private and Protected
  //------------------------------------------------------------------------/
  #region Private and Protected
  #endregion // Private and Protected
}
