/*
 * Scatters cloud objects at random heights across the screen at start, then moves each one back to
 * just past the right edge whenever it raises its off-screen event. Init must run first, because
 * it stores the screen edges that both placement methods read and subscribes ResetCloud to every
 * object. Height, depth and speed are drawn again on every placement.
 */
using UnityEngine;

public class CloudsController : MovingObjectController
{
    protected float m_RightScreenEdge;
    protected float m_LeftScreenEdge;

    //Clouds
    protected float MAX_Y_POSITION = 250f;
    /// <summary>
    /// The defaults give a y range between 250 and 650, and these two bounds also set the 0 to 1
    /// closeness scale used for depth.
    /// </summary>
    protected float MIN_Y_POSITION = 650f;
    /// <summary>
    /// These are serialized, so the inspector may change the depth ends that y is mapped onto.
    /// </summary>
    [SerializeField] protected float FARTHEST_Z_POSITION = -0.1f;
    [SerializeField] protected float NEAREST_Z_POSITION = -1.9f;

    protected float MIN_BASE_SPEED = 10f;
    protected float MAX_BASE_SPEED = 50f;

    //Init
    public override void Init(float rightScreenEdge, float leftScreenEdge, float speedMultiplier)
    {
        //Background movement
        base.Init(rightScreenEdge, leftScreenEdge, speedMultiplier);

        m_RightScreenEdge = rightScreenEdge;
        m_LeftScreenEdge = leftScreenEdge;

        for (int i = 0; i < m_BackgroundMovingObjects.Count; i++)
        {
            InitCloud(m_BackgroundMovingObjects[i]);

            //Register to event
            m_BackgroundMovingObjects[i].m_OnOutOfScreen += ResetCloud;
        }
    }

    #region Init & Reset cloud functions

    //Generate new cloud
    protected virtual void InitCloud(BackgroundMovingObject movingObject)
    {
        // The initial x falls anywhere between the edges, so clouds are already visible at start
        // instead of all entering from the right.
        float xPos = Random.Range(m_LeftScreenEdge, m_RightScreenEdge);
        float yPos = Random.Range(MIN_Y_POSITION, MAX_Y_POSITION);

        //Calculate closeness based on y position
        float closenessByYPos = (yPos - MIN_Y_POSITION)/(MAX_Y_POSITION - MIN_Y_POSITION);
        //Correlate closeness to z position
        float zPos = closenessByYPos * (FARTHEST_Z_POSITION - NEAREST_Z_POSITION) * -1 + FARTHEST_Z_POSITION;

        movingObject.transform.position = new Vector3(xPos, yPos, zPos);

        movingObject.BaseSpeed = Random.Range(MIN_BASE_SPEED, MAX_BASE_SPEED);
    }


    //Reset cloud
    protected virtual void ResetCloud(MovingObject movingObject)
    {
        // Adding half the width places the cloud just beyond the right edge, so it enters from
        // there.
        float xPos = m_RightScreenEdge + movingObject.Width / 2;
        float yPos = Random.Range(MIN_Y_POSITION, MAX_Y_POSITION);

        //Calculate closeness based on y position
        float closenessByYPos = (yPos - MIN_Y_POSITION) / (MAX_Y_POSITION - MIN_Y_POSITION);
        //Correlate closeness to z position
        float zPos = closenessByYPos * (FARTHEST_Z_POSITION - NEAREST_Z_POSITION) * -1 + FARTHEST_Z_POSITION;

        movingObject.transform.position = new Vector3(xPos, yPos, zPos);

        movingObject.BaseSpeed = Random.Range(MIN_BASE_SPEED, MAX_BASE_SPEED);
    }

    #endregion

}
