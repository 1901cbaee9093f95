using UnityEngine;

/// <summary>
/// A piece of the backdrop (a cloud, a piece of the far city) that drifts left at its own
/// MovementSpeed; EndAnchor marks its right end.
/// </summary>
public class BackgroundMovingObject : MovingObject
{
    #region members
    [SerializeField] protected Transform m_EndAnchor;
    #endregion

    #region properties
    public Transform EndAnchor
    {
        get { return m_EndAnchor; }
    }
    #endregion

    #region methods
    protected override void UpdatePosition()
    {
        transform.position -= new Vector3(MovementSpeed * Time.deltaTime, 0f, 0f);

        base.UpdatePosition();
    }
    #endregion
}
