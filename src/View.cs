using TelraTia.LandanoSettings.Views;
using UnityEngine;

/// <summary>
/// A screen: it opens when its GameObject is activated and closes when it is deactivated. Opening
/// gives focus to its view components.
/// </summary>
public class View : MonoBehaviour
{
	#region Fields

	private ViewComponent[] m_ViewComponents;

	#endregion // Fields

	#region Unity events

	protected virtual void Awake()
	{
		m_ViewComponents = GetComponentsInChildren<ViewComponent>(true);
	}

	private void OnEnable()
	{
		OnViewOpened();
	}

	private void OnDisable()
	{
		OnViewClosed();
	}

	#endregion // Unity events

	#region Protected methods

	protected virtual void OnViewOpened()
	{
		for (int i = 0; i < m_ViewComponents.Length; ++i)
		{
			m_ViewComponents[i].OnFocusGain();
		}
	}

	/// <summary>
	/// Override point: the base view does nothing on closing.
	/// </summary>
	protected virtual void OnViewClosed()
	{
	}

	#endregion // Protected methods
}
