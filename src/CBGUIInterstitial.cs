/*
 * Draws a placeholder Chartboost interstitial with Unity's immediate-mode GUI on a lazily created
 * GameObject. ShowInterstitial sets a shared flag and blocks touch input. While the flag is set,
 * OnGUI draws the box and pauses the game if needed. A button press runs CloseInterstitial, which
 * undoes these steps, destroys the object and reports the outcome to Chartboost.
 */
using UnityEngine;

public class CBGUIInterstitial : MonoBehaviour
{
	private static CBGUIInterstitial m_Instance;

	private static bool m_ShowInterstitial;

	private static Texture2D m_BoxTexture;

	private ChartboostSDK.CBLocation m_Location;

	private static GameObject m_ThisGameObject = null;

	public static bool IsShowingInterstitial
	{
		get
		{
			return m_ShowInterstitial;
		}
	}

	public static CBGUIInterstitial Instance
	{
		get
		{
			if (m_Instance == null)
			{
				// Runs on first access and again after each close, because CloseInterstitial
				// destroys the object and clears m_Instance.
				m_ThisGameObject = new GameObject("Interstitial", typeof(CBGUIInterstitial));
				m_Instance = m_ThisGameObject.GetComponent<CBGUIInterstitial>();
				// The texture is static, so it is made once and kept for every later instance.
				if (m_BoxTexture == null)
				{
					m_BoxTexture = new Texture2D(2, 2);
				}
			}
			return m_Instance;
		}
	}

	public void OnGUI()
	{
		if (m_Instance != null && m_ShowInterstitial)
		{
			if (!PauseManager.Instance.IsPaused)
			{
				PauseManager.Instance.Pause();
			}
			// These skin values are shared by all GUI code, so they are saved here and put back
			// after drawing.
			Texture2D background = GUI.skin.box.normal.background;
			GUI.skin.box.normal.background = m_BoxTexture;
			int fontSize = GUI.skin.button.fontSize;
			GUI.skin.button.fontSize = GUI.skin.button.fontSize + 30;
			GUI.backgroundColor = new Color(0f, 0f, 0f, 1f);
			GUI.Box(new Rect(50f, 50f, Screen.width - 100, Screen.height - 100), string.Concat("Chartboost Interstitial \n", m_Location.name));
			// On a 1920 by 1080 screen, OK sits at (810, 490) and X at (1670, 50); X is only drawn
			// in frames where OK was not pressed.
			if (GUI.Button(new Rect(Screen.width / 2f - 150f, Screen.height / 2 - 50, 300f, 100f), "OK"))
			{
				CloseInterstitial(true);
			}
			else if (GUI.Button(new Rect(Screen.width - 250, 50f, 200f, 100f), "X"))
			{
				CloseInterstitial();
			}
			GUI.skin.button.fontSize = fontSize;
			GUI.skin.box.normal.background = background;
		}
	}

	public void ShowInterstitial(ChartboostSDK.CBLocation location)
	{
		m_Location = location;
		m_ShowInterstitial = true;
		SingletonComponent<TouchManager>.Instance.IsHandlingTouches = false;
		SingletonComponent<TouchManager>.Instance.enabled = false;
		ChartboostSDK.Chartboost.didDisplayGUIInterstitialEvent(m_Location.name);
	}

	private void CloseInterstitial(bool clicked = false)
	{
		m_ShowInterstitial = false;
		SingletonComponent<TouchManager>.Instance.IsHandlingTouches = true;
		SingletonComponent<TouchManager>.Instance.enabled = true;
		// m_Location is still read below; it is a field of this managed object, so it stays
		// readable after the destroy.
		Object.DestroyImmediate(base.gameObject);
		m_Instance = null;
		PauseManager.Instance.Resume();
		if (clicked)
		{
			ChartboostSDK.Chartboost.didPauseClickForGUIInterstitialConfirmation();
		}
		else
		{
			ChartboostSDK.Chartboost.didDismissGUIInterstitialEvent(m_Location.name);
			ChartboostSDK.Chartboost.didCloseGUIInterstitialEvent(m_Location.name);
		}
	}
}
