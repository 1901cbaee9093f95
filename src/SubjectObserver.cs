using UnityEngine;

/// <summary>
/// Base of the components that observe a subject: they subscribe to it in Start and unsubscribe in
/// OnDestroy, which subclasses override.
/// </summary>
public class SubjectObserver : MonoBehaviour
{
    #region Sequence

    protected virtual void Start()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    #endregion
}
