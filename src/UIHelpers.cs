using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
using System.Xml.Serialization;
using DG.Tweening;

/// <summary>
/// Delegate for UI responses
/// </summary>
public delegate void UIButtonResponse();

/// <summary>
/// Convenience structure to wrap the essence of a touch event
/// </summary>
public struct TouchEvent
{
	/// <summary>
	/// As a struct this is copied by value, so editing a copy leaves the original unchanged.
	/// </summary>
	public int fingerId;
	public Vector2 position;
	public Vector2 deltaPosition;
	public float deltaTime;
	public int tapCount;
	public TouchPhase phase;
}
