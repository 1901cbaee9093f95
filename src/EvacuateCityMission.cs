using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Evacuation mission: the sequences holding civilians form the civilian sequences. A sequence a
/// civilian was saved from leaves them until they are reset for the next character, so each save
/// comes from another sequence.
/// </summary>
public class EvacuateCityMission : Mission
{
    #region members
    protected List<SequenceData> m_CivilianSequences = new List<SequenceData>();
    #endregion

    #region methods
    public override void SetSequenceData(List<SequenceData> sequenceDatas)
    {
        base.SetSequenceData(sequenceDatas);
        ResetCivilianSequences();
    }

    public void ResetCivilianSequences()
    {
        m_CivilianSequences.Clear();
        for (int i = 0; i < m_SequenceDatas.Count; i++)
        {
            if (m_SequenceDatas[i].ContainsCivilian)
            {
                m_CivilianSequences.Add(m_SequenceDatas[i]);
            }
        }
    }

    public void RemoveSequenceDataFromCivilianSequence(SequenceData sequenceData)
    {
        m_CivilianSequences.Remove(sequenceData);
    }

    /// <summary>
    /// Plays the sequences without civilians and the civilian sequences still left; once every
    /// civilian sequence is used up they all come back.
    /// </summary>
    public override SequenceData GetNextSequence()
    {
        if (m_CivilianSequences.Count == 0)
        {
            ResetCivilianSequences();
        }

        List<SequenceData> candidates = new List<SequenceData>(m_CivilianSequences);
        for (int i = 0; i < m_SequenceDatas.Count; i++)
        {
            if (!m_SequenceDatas[i].ContainsCivilian)
            {
                candidates.Add(m_SequenceDatas[i]);
            }
        }

        if (candidates.Count == 0)
        {
            return base.GetNextSequence();
        }
        return candidates[Random.Range(0, candidates.Count)];
    }

    /// <summary>
    /// Three different units, picked at random, that hold a civilian on the top lane (fewer when
    /// the mission has fewer).
    /// </summary>
    public List<UnitData> GetThreeRandomUnitDataContainingCivilian()
    {
        List<UnitData> candidates = new List<UnitData>();
        for (int i = 0; i < m_SequenceDatas.Count; i++)
        {
            List<UnitData> unitDatas = m_SequenceDatas[i].UnitDatas;
            for (int j = 0; j < unitDatas.Count; j++)
            {
                if (unitDatas[j].TopCivilianHeight != GameEnums.eCivilianHeight.NONE)
                {
                    candidates.Add(unitDatas[j]);
                }
            }
        }

        List<UnitData> result = new List<UnitData>();
        while (result.Count < 3 && candidates.Count > 0)
        {
            int index = Random.Range(0, candidates.Count);
            result.Add(candidates[index]);
            candidates.RemoveAt(index);
        }
        return result;
    }
    #endregion
}
