/*
 * Lays the city objects end to end and keeps the strip going by moving each object that leaves the
 * screen to the end of the current last one. m_CurrentLastObjectIndex tracks which object is that
 * tail and wraps around the list.
 */
using UnityEngine;

public class FarCityController : MovingObjectController
{
    /// <summary>
    /// Index of the object whose EndAnchor marks where the next placed object starts.
    /// </summary>
    protected int m_CurrentLastObjectIndex;

    //Init
    public override void Init(float rightScreenEdge, float leftScreenEdge, float speedMultiplier)
    {
        //Background movement
        base.Init(rightScreenEdge, leftScreenEdge, speedMultiplier);

        m_CurrentLastObjectIndex = 0;

        for (int i = 0; i < m_BackgroundMovingObjects.Count; i++)
        {
            if (i>0)
            {
                //Do not replace first, it is the 'father'
                MoveObjectAfterLastCityObject(m_BackgroundMovingObjects[i]);
            }

            //Register to event
            m_BackgroundMovingObjects[i].m_OnOutOfScreen += MoveObjectAfterLastCityObject;
        }
    }
    
    
    //Place object after the last city object
    protected virtual void MoveObjectAfterLastCityObject(MovingObject movingObject)
    {
        float xPos = m_BackgroundMovingObjects[m_CurrentLastObjectIndex].EndAnchor.position.x;

        // Offsetting by half the width lines the object up after the tail's end anchor, while y
        // and z are kept.
        xPos += (movingObject.Width/2);

        movingObject.transform.position = new Vector3(xPos, movingObject.transform.position.y, movingObject.transform.position.z);

        m_CurrentLastObjectIndex++;

        // With three objects, Init leaves the index at 2, and the next placement raises it to 3,
        // which wraps to 0.
        if (m_CurrentLastObjectIndex == m_BackgroundMovingObjects.Count)
        {
            m_CurrentLastObjectIndex = 0;
        }
    }
    
}
