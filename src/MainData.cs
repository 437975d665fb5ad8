/*
 * Provides one lazily created shared object that loads and exposes all game tables and player
 * state. On first access to Instance it loads the save, then the seed tables through LoadSeed, and
 * then the runtime data through LoadData. Each manager is exposed through a read-only property,
 * except the stage seed, which can also be set. When IS_MakeBytesFile is true, the managers are
 * only constructed and not initialised, and the character, pet and player data are not created.
 */
using UnityEngine;

using HANUtility;


public class MainData
{
    /// <summary>
    /// Builds a jar URL into the app's package (Application.dataPath, the APK on Android), whose
    /// assets directory is the root.
    /// </summary>
    public static string RootName = "jar:file://"+Application.dataPath+ "!/assets/";
    /// <summary>
    /// When true, LoadSeed constructs the managers but skips their Init calls, and LoadData creates
    /// nothing.
    /// </summary>
    public static  bool IS_MakeBytesFile = false;



    private static MainData _Instance;
    public static MainData Instance
    {
        get
        {
            if (_Instance == null)
			{
                // The instance is stored before any loading starts. If code reached during loading
                // reads Instance, it gets this partly built object instead of starting a second
                // load.
                _Instance = new MainData();
                _Instance._gameSave = GameSaveII.LoadSaveFromFile();
                _Instance.LoadSeed();
                _Instance.LoadData();
            }
            return _Instance;
        }
    }
    
    DataManager_SeedVersion _dataManager_SeedVersion;
    public DataManager_SeedVersion dataManager_SeedVersion
    {
        get { return _dataManager_SeedVersion; }
    }
    
    DataManager_Shop _dataManager_Shop;
    public DataManager_Shop dataManager_Shop 
    {
        get { return _dataManager_Shop; }
    }

	DataManager_SkillSeed _dataManager_Skill;
    public DataManager_SkillSeed dataManager_SkillSeed
    {
        get { return _dataManager_Skill; }
    }
    
    DataManager_CreatureSeed _dataManager_Creature;
    public DataManager_CreatureSeed dataManager_CreatureSeed
    {
        get { return _dataManager_Creature; }
    }

    DataManager_StarToProduction _dataManager_StarToProduction;
    public DataManager_StarToProduction dataManager_StarToProduction
    {
        get { return _dataManager_StarToProduction; }
    }

    DataManager_AllRules _dataManager_AllRules;
    public DataManager_AllRules dataManager_AllRules
    {
        get { return _dataManager_AllRules; }
    }

    DataManager_Player _player;
    public DataManager_Player player
    {
        get { return _player; }
    }
    

    GameSaveII _gameSave;
    public GameSaveII gameSave
	{
        get { return _gameSave; }
    }

    DataManager_CharacterSeed _dataManager_CharacterSeed;
    public DataManager_CharacterSeed dataManager_CharacterSeed
    {
        get
        {
            return _dataManager_CharacterSeed;
        }
    }


	DataManager_CharacterData _dataManager_CharacterData;
    public DataManager_CharacterData dataManager_CharacterData
    {
        get
        {
            return _dataManager_CharacterData;
        }
    }


	DataManager_PetData _dataManager_PetData;
    public DataManager_PetData dataManager_PetData
    {
        get
        {
            return _dataManager_PetData;
        }
    }

    /// <summary>
    /// This is the only manager property with a setter; the others are assigned only inside
    /// LoadSeed or LoadData.
    /// </summary>
    DataManager_StageSeed _dataManager_StageSeed;
    public DataManager_StageSeed dataManager_StageSeed
    {
        get
        {
            return _dataManager_StageSeed;
        }
        set { _dataManager_StageSeed = value; }
    }

	DataManager_PropSeed _dataManager_PropSeed;
	public DataManager_PropSeed dataManager_PropSeed
	{
		get
		{
			return _dataManager_PropSeed;
		}
	}

    /// <summary>
    /// Every seed manager is constructed regardless of the flag, so their properties are never null
    /// after this runs. The seed-version manager is never given an Init call here.
    /// </summary>
    public void LoadSeed()
    {
        _dataManager_SeedVersion 		= new DataManager_SeedVersion();
        _dataManager_AllRules 			= new DataManager_AllRules();
        _dataManager_Skill 				= new DataManager_SkillSeed();
        _dataManager_CharacterSeed 		= new DataManager_CharacterSeed();
        _dataManager_Creature 			= new DataManager_CreatureSeed();
        _dataManager_Shop 				= new DataManager_Shop();
        _dataManager_StageSeed 			= new DataManager_StageSeed();
        _dataManager_PropSeed 			= new DataManager_PropSeed();
        _dataManager_StarToProduction 	= new DataManager_StarToProduction();

		if (!IS_MakeBytesFile)
		{
            _dataManager_AllRules.Init();
			_dataManager_Skill.Init();
			_dataManager_CharacterSeed.Init();
            _dataManager_Creature.Init();
            _dataManager_Shop.Init();
            _dataManager_StageSeed.Init();
            _dataManager_PropSeed.Init();
            _dataManager_StarToProduction.Init();
        }

        // Raises the stored seed version to the development constant and saves it when the
        // constant is higher. Example: valueDevelop 3 against a stored 2 sets value to 3 and calls
        // Save. An equal or lower constant leaves it unchanged.
        if (DataManager_SeedVersion.valueDevelop > _dataManager_SeedVersion.value)
        {
            _dataManager_SeedVersion.value = DataManager_SeedVersion.valueDevelop;
            _dataManager_SeedVersion.Save();
        }
    }

    /// <summary>
    /// Runs after LoadSeed in the Instance getter. While IS_MakeBytesFile is true,
    /// dataManager_CharacterData, dataManager_PetData and player stay null.
    /// </summary>
    public void LoadData()
    {
        if (!IS_MakeBytesFile)
        {
            _dataManager_CharacterData = new DataManager_CharacterData();
			_dataManager_CharacterData.Init();

            _dataManager_PetData = new DataManager_PetData();
            _dataManager_PetData.Init();

            _player = new DataManager_Player();
			_player.Init();

		}

        
    }

    public static void RefreshData()
    {
    }
}
