using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A level's sequences as loaded by MissionLoader, kept to those of the level's difficulty. The
/// sequence controller asks it for the next sequence to play.
/// </summary>
public class Mission
{
    #region members
    protected List<SequenceData> m_SequenceDatas = new List<SequenceData>();
    #endregion

    #region properties
    public List<SequenceData> SequenceDatas
    {
        get { return m_SequenceDatas; }
    }
    #endregion

    #region methods
    public virtual void SetSequenceData(List<SequenceData> sequenceDatas)
    {
        m_SequenceDatas = sequenceDatas;
    }

    /// <summary>
    /// Keeps the sequences of that difficulty, or all of them when none is of it.
    /// </summary>
    public void SetDifficulty(GameEnums.eDifficulty difficulty)
    {
        List<SequenceData> sequenceDatas = m_SequenceDatas.FindAll(sequenceData => sequenceData.Difficulty == difficulty);
        if (sequenceDatas.Count > 0)
        {
            SetSequenceData(sequenceDatas);
        }
    }

    /// <summary>
    /// A random sequence of the mission (null when it has none).
    /// </summary>
    public virtual SequenceData GetNextSequence()
    {
        if (m_SequenceDatas.Count == 0)
        {
            return null;
        }
        return m_SequenceDatas[Random.Range(0, m_SequenceDatas.Count)];
    }
    #endregion
}
