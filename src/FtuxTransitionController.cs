/*
 * Plays the tutorial level transitions. Each direction sets an animator trigger and moves the
 * scroller's lines over 1.5 s, and the scroller reports completion through the callback. On Awake
 * the controller registers itself with the FTUX gameplay context, so that context must already
 * exist.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class FtuxTransitionController : MonoBehaviour {
    const float TRANSITION_DURATION = 1.5f;

    #region Inspectors 
    [SerializeField]
    Animator m_Animator;
    [SerializeField]
    FtuxVerticalLineScroller m_LineScroller;
    [SerializeField]
    GameObject m_BackgroundRoomObject;

    #endregion

    public GameObject BackgroundRoomObject {
        get {
            return m_BackgroundRoomObject;
        }
    }

    // Use this for initialization
    void Awake() {
        (GamePlayContext.Instance as GamePlayContextFtux).LinkTransitionController(this);
    }

    public void TransitionIn(Action onComplete) {
        m_Animator.SetTrigger("TransitionIn");
        m_LineScroller.DropLines(TRANSITION_DURATION, onComplete);
        
    }

    public void TransitionOut(Action onComplete) {
        m_Animator.SetTrigger("TransitionOut");
        m_LineScroller.RaiseLines(TRANSITION_DURATION, onComplete);
    }




}
