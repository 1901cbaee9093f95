/*
 * Builds and hands out reusable game objects for a sequence: track units, obstacles, energon
 * patterns, civilians, buildings and hearts, all instantiated as children of this object. Init
 * must run before any getter. It always builds units, obstacles and hearts, but builds energon
 * patterns, buildings and civilians only outside FTUX. Units, civilians and buildings are plain
 * lists scanned for the first IsAvailable entry, while obstacles, energon patterns and hearts sit
 * in Pool objects that hand out through Aquire. Other code reaches the controller through a static
 * reference found in the scene, and OnDestroy tears the pools down and nulls them.
 */
using UnityEngine;
using System.Collections.Generic;
using ObjectPool;
using TelraTia.Extensions;

/// <summary>
/// This class handles all the object pooling for the sequence. 
/// </summary>
public class SequencePoolController : MonoBehaviour
{
  #region Protected/Private Members
  /// <summary>
  /// Units are created only in CreateUnitPool. GetNextAvailableUnit never adds more, so with all
  /// eleven unavailable it returns null.
  /// </summary>
  protected const int UNIT_COUNT = 11;
  
  protected const string 						BASE_UNIT_PREFAB_PATH = "Prefabs/Game/Units/Unit";
  protected const string						FTUX_UNIT_PREFAB_PATH = "Prefabs/Game/Units/FTUXUnit";
  
  /// <summary>
  /// Starting size of each obstacle pool; there is one pool per obstacle height and lane.
  /// </summary>
  protected const int OBSTACLE_POOL_SIZE = 2;
  protected const string OBSTACLES_PATH = "Prefabs/Game/Obstacles/";
  
  protected const string ENERGON_PATTERNS_PATH = "Prefabs/Game/EnergonPatterns/";

  /// <summary>
  /// The civilian count is fixed: GetNextAvailableCivilian returns null once all four are
  /// unavailable.
  /// </summary>
  protected const int CIVILIANS_COUNT = 4;
  protected const string CIVILIANS_PATH = "Prefabs/Game/Civilians/Civilian";

  /// <summary>
  /// Initial building count only; GetNextAvailableBuilding adds more when none is available.
  /// </summary>
  protected const int BUILDINGS_COUNT = 15;
  protected const string BUILDINGS_PATH = "Prefabs/Game/Buildings/";

  protected const string TOP_GRASS_PATH_PREFIX = "Prefabs/Game/TopGrass/TopGrass";
  protected const string TOP_GRASS_UNDER_WALK_LANE_PATH_PREFIX = "Prefabs/Game/TopGrassUnderWalkLane/TopGrassUnderWalkLane";
  
  /// <summary>
  /// Starting size of the single-heart pool; the triple-heart pool starts at 0.
  /// </summary>
  protected const int HEART_COUNT = 2;
  protected const string HEART_PATH = "Prefabs/Game/Heart/Heart";
  protected const string TRIPLE_HEART_PATH = "Prefabs/Game/Heart/Triple_Heart";

  protected const string BLADES_LANE_PATH_PREFIX = "Prefabs/Game/Obstacles/";
  /// <summary>
  /// Per-level folder prefix under BLADES_LANE_PATH_PREFIX. CreateUnitPool appends Start, Tile or
  /// End, e.g. Prefabs/Game/Obstacles/Frostburg/BladesLane plus Tile.
  /// </summary>
  protected readonly Dictionary<GameEnums.eLevel, string> BLADES_LANE_CITY_PATH_PREFIX = new Dictionary<GameEnums.eLevel, string>()
  {
    {GameEnums.eLevel.GRIFFIN_ROCK, "GriffinRock/BladesLane"},
    {GameEnums.eLevel.SEAWEED_TOWN, "SeaweedTown/BladesLane"},
    {GameEnums.eLevel.FROSTBURG, "Frostburg/BladesLane"},
	{GameEnums.eLevel.TECHNOPOLIS, "Technopolis/BladesLane"}
  };
  
  //Units
	protected List<Unit> 														m_UnitPool = new List<Unit>();

	//Obstacles
	protected Dictionary<GameEnums.eObstacleHeight, Pool<PoolableObstacleCollection>> 			m_TopObstaclePool = new Dictionary<GameEnums.eObstacleHeight, Pool<PoolableObstacleCollection>>();
	/// <summary>
	/// Top and bottom lanes keep separate pools keyed by height, so a prefab usable in both lanes
	/// gets two pools.
	/// </summary>
	protected Dictionary<GameEnums.eObstacleHeight, Pool<PoolableObstacleCollection>> 			m_BottomObstaclePool = new Dictionary<GameEnums.eObstacleHeight, Pool<PoolableObstacleCollection>>();

	//Energon Patterns
	protected Dictionary<string, Pool<PoolableObject>> 					m_EnergonPatternPool = new Dictionary<string, Pool<PoolableObject>>();

	//Civilians
	protected List<CivilianContext> 												m_Civilians = new List<CivilianContext>();

	//Buildings
	protected List<Building> 													m_Buildings = new List<Building>();

	//Hearts
	private Pool<PoolableObject>												m_HeartPool;
	/// <summary>
	/// Both heart pools stay null until Init runs CreateHeartsPool, and OnDestroy sets them to null
	/// again.
	/// </summary>
	private Pool<PoolableObject>												m_TripleHeartPool;
  #endregion

  #region Properties
  /// <summary>
  /// Gets the instance of SequencePoolController.
  /// </summary>
  /// <value>The instance of SequencePoolController</value>
  public static SequencePoolController Instance
  {
    get
    {
      // FindObjectOfType runs only while the cached reference is null. Unity's null check also
      // treats a destroyed instance as null, so a new controller is found later. The getter
      // returns null if no controller is in the scene.
      if(m_Instance == null)
      {
        m_Instance = FindObjectOfType<SequencePoolController>();
      }
      
      return m_Instance;
    }
  }
  #endregion
  
  #region Public Methods
  /// <summary>
  /// Cleans up the Pool data.
  /// </summary>
	private void  OnDestroy()
	{
		// Each pool's objects are destroyed before its dictionary is cleared and nulled, so no
		// getter may be called after this.
		foreach (KeyValuePair<GameEnums.eObstacleHeight, Pool<PoolableObstacleCollection>> kvp in m_TopObstaclePool)
		{
			kvp.Value.Destroy(true);
		}
		m_TopObstaclePool.Clear();
		m_TopObstaclePool = null;
		
		foreach (KeyValuePair<GameEnums.eObstacleHeight, Pool<PoolableObstacleCollection>> kvp in m_BottomObstaclePool)
		{
			kvp.Value.Destroy(true);
		}
		m_BottomObstaclePool.Clear();
		m_BottomObstaclePool = null;
		
		foreach(KeyValuePair<string, Pool<PoolableObject>> kvp in m_EnergonPatternPool)
		{
			kvp.Value.Destroy(true);
		}
		m_EnergonPatternPool.Clear();
		m_EnergonPatternPool = null;

		if(m_HeartPool != null)
		{
			m_HeartPool.Destroy(true);
			m_HeartPool = null;
		}

		if(m_TripleHeartPool != null)
		{
			m_TripleHeartPool.Destroy(true);
			m_TripleHeartPool = null;
		}

		// Units are only dropped from the list here; their GameObjects are children of this
		// transform.
		if(m_UnitPool != null)
		{
			m_UnitPool.Clear();
			m_UnitPool = null;
		}
	}

	/// <summary>
	/// Initialises the current Sequence pool.
	/// </summary>
	/// <param name="sequenceDatas">Sequence datas.</param>
	public void Init(SequenceData[] sequenceDatas, bool isFtux = false)
	{
		// Obstacles and hearts are built for FTUX too; the remaining pools are built only for
		// regular play.
		CreateUnitPool(isFtux);
		CreateObstaclesPool(sequenceDatas);
		CreateHeartsPool();

		if(!isFtux)
		{
			CreateEnergonPatternsPool(sequenceDatas);
			CreateBuildingsPool();
			CreateCiviliansPool();
		}
	}
  #endregion
  
	#region Getters
	public Unit GetNextAvailableUnit()
	{
		// The scan starts at index 0 each time, so lower-index units are reused first.
		for(int i = 0; i < m_UnitPool.Count; ++i)
		{
			if(m_UnitPool[i].IsAvailable)
			{
				return m_UnitPool[i];
			}
		}
		
		Debug.LogError("The PoolController could not find a Unit available!");
		return null;
	}

	public PoolableObstacleCollection GetNextAvailableObstacles(GameEnums.eLane laneType, GameEnums.eObstacleHeight height)
	{
		// Lane and height pick the pool. A height with no pool for that lane, or a lane other than
		// TOP or BOTTOM, logs an error and returns null.
		if(laneType == GameEnums.eLane.TOP 
		&& m_TopObstaclePool.ContainsKey(height))
		{
			return m_TopObstaclePool[height].Aquire();
		}
		else if(laneType == GameEnums.eLane.BOTTOM
		&& m_BottomObstaclePool.ContainsKey(height))
		{
			return m_BottomObstaclePool[height].Aquire();
		}

		Debug.LogErrorFormat("The PoolController could not find an Obstacle {0} for lane {1}", height.ToString(), laneType.ToString());
		return null;
	}
  
	public EnergonPattern GetNextAvailableEnergonPattern(string id)
	{
		// These two ids are pooled under city-specific names, e.g. E_ARC_LOW_CIV in Frostburg
		// becomes E_ARC_LOW_CIV_FROSTBURG, so the lookup must use the converted name.
		if(id == "E_ARC_LOW_CIV"
		|| id == "E_ARC_LARGE_CIV")
		{
			id = ConvertArcCivEnergonPattern(id);
		}
		
		if(m_EnergonPatternPool.ContainsKey(id))
		{
		    return m_EnergonPatternPool[id].Aquire().GetComponent<EnergonPattern>();
		}
		else
		{
			// Ids not pooled during Init are loaded on demand. If no prefab exists, no pool is
			// added and the second check falls through to the error.
			AddEnergonPatternToPool(id);

			if(m_EnergonPatternPool.ContainsKey(id))
			{
				return m_EnergonPatternPool[id].Aquire().GetComponent<EnergonPattern>();
			}
		}
		
		Debug.LogErrorFormat("The PoolController could not find an EnergonPattern {0} available!", id);
		return null;
	}
  
	public CivilianContext GetNextAvailableCivilian()
	{
		for(int i = 0; i < m_Civilians.Count; ++i)
		{
			if(m_Civilians[i].IsAvailable)
			{
				// Civilian colliders are switched off at creation and turned on only when a
				// civilian is handed out.
				m_Civilians[i].ActivateCollider();
				return m_Civilians[i];
			}
		}
		
		Debug.LogError("The PoolController could not find a Civilian available!");
		return null;
	}
  
	public Building GetNextAvailableBuilding()
	{
		for(int i = 0; i < m_Buildings.Count; ++i)
		{
			if(m_Buildings[i].IsAvailable)
			{
				return m_Buildings[i];
			}
		}
		
		// No building is available, so one more is loaded for the current city and kept in the
		// list for later reuse.
		GameEnums.eLevel level = DisasterManager.Instance.CurrentLevelData.CityType;
		string name = GameConstants.LEVEL_BUILDINGS[level];
		GameObject resource = Resources.Load<GameObject>(BUILDINGS_PATH + name);
		GameObject go = Instantiate<GameObject>(resource);
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		
		Building building = go.GetComponent<Building>();
		m_Buildings.Add(building);
		return building;
	}
  
	public HeartCollection GetNextAvailableHeart()
	{
        // Init must have run first; the pool is null before that and after OnDestroy.
        return(m_HeartPool.Aquire().GetComponent<HeartCollection>());
	}

	public HeartCollection GetNextAvailableHeartPattern()
	{
        return(m_TripleHeartPool.Aquire().GetComponent<HeartCollection>());
	}
	#endregion

  #region Protected Methods
  /// <summary>
  /// Responsible for creating the unit pool.
  /// </summary>
	protected void CreateUnitPool(bool isFtux = false)
	{
		// FTUX uses a different unit prefab and skips the blades lane decorations.
		string unitPath = isFtux ? FTUX_UNIT_PREFAB_PATH : BASE_UNIT_PREFAB_PATH;

		GameObject unitResource = Resources.Load<GameObject>(unitPath);
		// Grass prefab names are built from the city type. A missing resource leaves the variable
		// null, and that decoration is then skipped for every unit.
		GameObject topGrass = Resources.Load<GameObject>(TOP_GRASS_PATH_PREFIX + DisasterManager.Instance.CurrentLevelData.CityType.ToString().EnumToAssetName());
		GameObject topGrassUnderWalkLane = Resources.Load<GameObject>(TOP_GRASS_UNDER_WALK_LANE_PATH_PREFIX + DisasterManager.Instance.CurrentLevelData.CityType.ToString().EnumToAssetName());
		string bladesLaneCityPrefab = string.Empty;
		GameObject bottomStartRoad = null;
		GameObject bottomRoad = null;
		GameObject bottomEndRoad = null;
		CurrentLevelData c_level = DisasterManager.Instance.CurrentLevelData;
		// Blades lane road pieces load only when BLADES is among the level's characters, the game
		// type is not MORBOT_KING and this is not FTUX. Otherwise all three stay null.
		if(c_level.Characters.Contains(GameEnums.eCharacters.BLADES) && c_level.GameType != GameEnums.eGameType.MORBOT_KING && !isFtux)
		{
			// This path is keyed by GamePlayContext's current level, while the grass uses the
			// level data's city type. A level missing from the map throws here.
			bladesLaneCityPrefab = BLADES_LANE_PATH_PREFIX + BLADES_LANE_CITY_PATH_PREFIX[GamePlayContext.Instance.CurrentLevel];
			bottomStartRoad= Resources.Load<GameObject>(bladesLaneCityPrefab + "Start");
			bottomRoad= Resources.Load<GameObject>(bladesLaneCityPrefab + "Tile");
			bottomEndRoad= Resources.Load<GameObject>(bladesLaneCityPrefab + "End");
		}

		for(int i = 0; i < UNIT_COUNT; ++i)
		{
			GameObject unitGO = Instantiate<GameObject>(unitResource);
			unitGO.transform.parent = transform;
			unitGO.transform.localPosition = Vector3.zero;

			Unit unit = unitGO.GetComponent<Unit>();
			m_UnitPool.Add(unit);

			//add top grass
			if(topGrass != null)
			{
				// Each decoration is registered with LaneColoringController and coloured for its
				// lane, then attached to the unit's matching anchor.
				GameObject topGrassGO = Instantiate<GameObject>(topGrass);
				LaneColoringController.Instance.RegisterElement(topGrassGO);
				LaneColoringController.Instance.UpdateElement(topGrassGO, GameEnums.eLane.TOP);
				topGrassGO.transform.parent = unit.TopGrassAnchor;
				topGrassGO.transform.localPosition = Vector3.zero;
				// Setting the parent keeps the world scale, so resetting local scale to one makes
				// the piece follow the anchor's scale.
				topGrassGO.transform.localScale = Vector3.one;
			}

			//add topGrassUnderWalkLane
			if(topGrassUnderWalkLane != null)
			{
				GameObject topGrassUnderWalkLaneGO = Instantiate<GameObject>(topGrassUnderWalkLane);
				LaneColoringController.Instance.RegisterElement(topGrassUnderWalkLaneGO);
				LaneColoringController.Instance.UpdateElement(topGrassUnderWalkLaneGO, GameEnums.eLane.TOP);
				topGrassUnderWalkLaneGO.transform.parent = unit.TopGrassUnderWalkLaneAnchor;
				topGrassUnderWalkLaneGO.transform.localPosition = Vector3.zero;
				topGrassUnderWalkLaneGO.transform.localScale = Vector3.one;
			}

			//Bottom train tracks
			if(bottomStartRoad != null)
			{
				GameObject bottomStartRoadGO = Instantiate<GameObject>(bottomStartRoad);
				LaneColoringController.Instance.RegisterElement(bottomStartRoadGO);
				LaneColoringController.Instance.UpdateElement(bottomStartRoadGO, laneType: GameEnums.eLane.BOTTOM);
				bottomStartRoadGO.transform.parent = unit.BladesLaneStartRoadAnchor;
				bottomStartRoadGO.transform.localPosition = Vector3.zero;
				bottomStartRoadGO.transform.localScale = Vector3.one;
			}

			//Bottom train tracks
			if(bottomEndRoad != null)
			{
				GameObject bottomEndRoadGO = Instantiate<GameObject>(bottomEndRoad);
				LaneColoringController.Instance.RegisterElement(bottomEndRoadGO);
				LaneColoringController.Instance.UpdateElement(bottomEndRoadGO, laneType: GameEnums.eLane.BOTTOM);
				bottomEndRoadGO.transform.parent = unit.BladesLaneEndRoadAnchor;
				bottomEndRoadGO.transform.localPosition = Vector3.zero;
				bottomEndRoadGO.transform.localScale = Vector3.one;
			}

			//Bottom train tracks
			if(bottomRoad != null)
			{
				GameObject bottomRoadGO = Instantiate<GameObject>(bottomRoad);
				LaneColoringController.Instance.RegisterElement(bottomRoadGO);
				LaneColoringController.Instance.UpdateElement(bottomRoadGO, laneType: GameEnums.eLane.BOTTOM);
				bottomRoadGO.transform.parent = unit.BladesLaneRoadAnchor;
				bottomRoadGO.transform.localPosition = Vector3.zero;
				bottomRoadGO.transform.localScale = Vector3.one;
			}
		}
	}


    /// <summary>
    /// Responsible for creating the obstacle pool.
    /// </summary>
	protected void CreateObstaclesPool(SequenceData[] sequenceDatas)
	{
    List<string> levelObstacles = GameConstants.LEVEL_OBSTACLES[GamePlayContext.Instance.CurrentLevel];
    for(int i = 0; i < levelObstacles.Count; ++i)
    {
      // The component is read from the loaded prefab asset itself, and that asset's GameObject is
      // what the pool is built from.
      PoolableObstacleCollection obstacle = Resources.Load<GameObject>(OBSTACLES_PATH + levelObstacles[i]).GetComponent<PoolableObstacleCollection>();

      // In each lane, the first prefab listed for a height wins; later prefabs with the same
      // height get no pool.
      if (obstacle.LaneCompatibility.Contains(GameEnums.eLane.TOP) && !m_TopObstaclePool.ContainsKey(obstacle.Height))
      {
        m_TopObstaclePool.Add(obstacle.Height, new Pool<PoolableObstacleCollection>(OBSTACLE_POOL_SIZE, obstacle.gameObject, transform));
      }

      if (obstacle.LaneCompatibility.Contains(GameEnums.eLane.BOTTOM) && !m_BottomObstaclePool.ContainsKey(obstacle.Height))
      {
        m_BottomObstaclePool.Add(obstacle.Height, new Pool<PoolableObstacleCollection>(OBSTACLE_POOL_SIZE, obstacle.gameObject, transform));
      }
    }
	}

  /// <summary>
  /// Responsible for creating the energon pattern pool.
  /// </summary>
	protected void CreateEnergonPatternsPool(SequenceData[] sequenceDatas)
	{
		// Collects each distinct top and bottom pattern id across every unit of every sequence,
		// skipping null or empty ids, so each pattern is pooled once.
		HashSet<string> uniqueIds = new HashSet<string>();
		for(int i = 0; i < sequenceDatas.Length; ++i)
		{
			for(int j = 0; j < sequenceDatas[i].UnitDatas.Count; ++j)
			{
				UnitData data = sequenceDatas[i].UnitDatas[j];
				if(!string.IsNullOrEmpty(data.TopEnergonPatternId))
				{
					uniqueIds.Add(data.TopEnergonPatternId);
				}

				if(!string.IsNullOrEmpty(data.BottomEnergonPatternId))
				{
					uniqueIds.Add(data.BottomEnergonPatternId);
				}
			}
		}
		
		foreach(string id in uniqueIds)
		{
			AddEnergonPatternToPool(id);
		}
	}

	private void AddEnergonPatternToPool(string pattern)
	{
		if(pattern == "E_ARC_LOW_CIV" ||
		pattern == "E_ARC_LARGE_CIV")
		{
			pattern = ConvertArcCivEnergonPattern(pattern);
		}
		
		GameObject patternResource = Resources.Load<GameObject>(ENERGON_PATTERNS_PATH + pattern);
		
		if(patternResource != null)
		{
			// Each pattern pool starts with one instance. Ids without a prefab are left out
			// without any log.
			m_EnergonPatternPool.Add(pattern, new Pool<PoolableObject>(1, patternResource, transform));
		}
	}

	public string ConvertArcCivEnergonPattern(string initialEnergonPatternName)
	{
		var energonPattern = initialEnergonPatternName;
		// City types other than these four return the name unchanged.
		switch(DisasterManager.Instance.CurrentLevelData.CityType)
		{
		case GameEnums.eLevel.GRIFFIN_ROCK:
			energonPattern = initialEnergonPatternName + "_GRIFFIN_ROCK";
			break;
		case GameEnums.eLevel.SEAWEED_TOWN:
			energonPattern = initialEnergonPatternName + "_SEAWEED_TOWN";
			break;
		case GameEnums.eLevel.FROSTBURG:
			energonPattern = initialEnergonPatternName + "_FROSTBURG";
			break;
		case GameEnums.eLevel.TECHNOPOLIS:
			energonPattern = initialEnergonPatternName + "_TECHNOPOLIS";
			break;
		}
		return energonPattern;
	}

  /// <summary>
  /// Responsible for creating the building pool.
  /// </summary>
	protected void CreateBuildingsPool()
	{
		GameEnums.eLevel level = DisasterManager.Instance.CurrentLevelData.CityType;
		string name = GameConstants.LEVEL_BUILDINGS[level];
		
		GameObject resource = Resources.Load<GameObject>(BUILDINGS_PATH + name);
		
		// All buildings share the one prefab that GameConstants.LEVEL_BUILDINGS names for the
		// city.
		for(int i = 0; i < BUILDINGS_COUNT; ++i)
		{
			GameObject go = Instantiate<GameObject>(resource);
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			
			m_Buildings.Add(go.GetComponent<Building>());
		}
	}


  /// <summary>
  /// Responsible for creating the civilian pool.
  /// </summary>
	protected void CreateCiviliansPool()
	{
		CivilianContext resource = Resources.Load<CivilianContext>(CIVILIANS_PATH);
		for(int i = 0; i < CIVILIANS_COUNT; ++i)
		{
			CivilianContext context = Instantiate<CivilianContext>(resource);
			// OnPrefabInstantiated runs on the fresh copy before it is parented and its collider
			// is turned off.
			context.OnPrefabInstantiated();
			context.transform.parent = transform;
			context.transform.localPosition = Vector3.zero;

			context.DeactivateCollider();

			m_Civilians.Add(context);
		}
	}

	private void CreateHeartsPool()
	{
		m_HeartPool = new Pool<PoolableObject>(HEART_COUNT, Resources.Load<GameObject>(HEART_PATH), transform);
		// Created with a starting size of 0, unlike the single-heart pool.
		m_TripleHeartPool = new Pool<PoolableObject>(0, Resources.Load<GameObject>(TRIPLE_HEART_PATH), transform);
	}
  #endregion
  
  #region Private
   /// <summary>
   /// Backing cache for Instance. It is static, so it can still point at a destroyed controller
   /// until the Instance getter finds a new one.
   /// </summary>
   protected static SequencePoolController m_Instance = null;
  #endregion Private
}
