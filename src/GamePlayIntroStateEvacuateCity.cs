/*
 * Evacuate-city intro. Before the base intro runs, it sets the speed multiplier to zero, builds
 * sample units from the mission's civilian-bearing unit data with an intro panel above each, and
 * plays the intro voice-over. When the panels finish, it cleans up the units and only then starts
 * the base intro sequence.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GamePlayIntroStateEvacuateCity : GamePlayIntroState {
    #region members
    protected List<IntroUnitData> m_IntroUnitDatas = new List<IntroUnitData>();

    protected IntroPanelController m_IntroPanelController;
    #endregion



    #region overriden methods
    protected override void StartIntroSequence() {
        SpeedController.Instance.SetSpeedMultiplier(0f, 0f, Ease.InOutQuad, true);
        m_IntroPanelController = GamePlayContext.IntroPanelController;
        CreateIntroUnits();
        m_IntroPanelController.StartIntro(OnIntroPanelsDone);
        VOController.PlayVoiceOver("INTRO_EVACUATE");
    }
    #endregion

    #region methods
    protected virtual void CreateIntroUnits() {
        List<UnitData> unitDatas = (GamePlayContext.ActiveMission as EvacuateCityMission).GetThreeRandomUnitDataContainingCivilian();

        List<Vector3> introPanelPositions = new List<Vector3>();

        for (int i = 0; i < unitDatas.Count; i++) {
            // Units are stacked 3000 apart in y starting at 3000, so the first three sit at 3000,
            // 6000 and 9000.
            Vector3 spawnPosition = new Vector3(0f, i * 3000f + 3000f, 0f);
            IntroUnitData introUnitData = new IntroUnitData(unitDatas[i], transform, spawnPosition);
            introUnitData.Init();
            Vector3 unitPosition = introUnitData.Unit.TopCivilian.transform.position;
            // Each panel takes the top civilian's x and sits 200 above the unit's spawn height;
            // for the second unit, y is 6200.
            Vector3 panelPosition = new Vector3(unitPosition.x, spawnPosition.y + 200f, spawnPosition.z);
            introPanelPositions.Add(panelPosition);
            m_IntroUnitDatas.Add(introUnitData);

            introUnitData.Unit.TopCivilian.HideHint(true);
        }

        m_IntroPanelController.CreateIntroPanels(introPanelPositions, transform);
    }

    protected void OnIntroPanelsDone() {
        for (int i = 0; i < m_IntroUnitDatas.Count; i++) {
            m_IntroUnitDatas[i].CleanUp();
        }
        // Clearing the list makes a later intro start with no units. The base intro runs here
        // rather than in the override, so it follows the panels.
        m_IntroUnitDatas.Clear();
        base.StartIntroSequence();


    }
    #endregion
}
