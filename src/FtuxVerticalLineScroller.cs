using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The vertical lines of the tutorial's transition. DropLines brings them down to their dropped
/// height, RaiseLines lifts them back up; both take the given time and then call onComplete.
/// </summary>
public class FtuxVerticalLineScroller : MonoBehaviour
{
    #region Inspectors
    [SerializeField]
    List<Transform> m_Lines = new List<Transform>();
    [SerializeField]
    float m_DroppedLocalY = 0f;
    [SerializeField]
    float m_RaisedLocalY = 1500f;
    [SerializeField]
    Ease m_Ease = Ease.InOutQuad;
    #endregion

    public void DropLines(float duration, Action onComplete) {
        MoveLines(m_DroppedLocalY, duration, onComplete);
    }

    public void RaiseLines(float duration, Action onComplete) {
        MoveLines(m_RaisedLocalY, duration, onComplete);
    }

    /// <summary>
    /// All lines move together, so the first one's tween carries the callback; with no lines the
    /// callback runs at once.
    /// </summary>
    void MoveLines(float localY, float duration, Action onComplete) {
        Tweener firstTween = null;
        for (int i = 0; i < m_Lines.Count; i++) {
            Vector3 target = m_Lines[i].localPosition;
            target.y = localY;
            Tweener tween = m_Lines[i].DOLocalMove(target, duration).SetEase(m_Ease);
            if (firstTween == null) {
                firstTween = tween;
            }
        }

        if (firstTween == null) {
            OnLinesMoved(onComplete);
        }
        else {
            firstTween.OnComplete(() => { OnLinesMoved(onComplete); });
        }
    }

    void OnLinesMoved(Action onComplete) {
        if (onComplete != null) {
            onComplete();
        }
    }
}
