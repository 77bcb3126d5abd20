/*
 * Loads and caches game assets from Unity Resources folders and hands parsed game data to other
 * singletons. LoadPrefabs builds dictionaries of ManagedGameObject prefabs keyed by type. The
 * common set is built on the first call only, and the scene set is replaced on every call.
 * GetPrefabInCommon and GetPrefabInScene read these sets. LoadPersistentAssets reads a series of
 * CSV TextAssets and parses each with its own parser. It resolves sprite, sound and font names to
 * loaded assets and passes the results to SoundManager, LanguageManager, WeaponManager,
 * ShopManager, PlayerManager and StageSystemManager. LoadPrefabs must run first, because the
 * zombie step looks up common particle prefabs.
 */
using Eppy;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class ResourceManager : Singleton<ResourceManager>
{
    /// <summary>
    /// Folder paths relative to a Resources folder, passed to Resources.Load and Resources.LoadAll;
    /// each CSV name used below is appended to CSVFILES_PATH.
    /// </summary>
    private const string COMMON_PREFAB_PATH = @"Prefabs\Common\";
    private const string MANAGED_SPRITES_PATH = @"Sprites\Managed\";
    private const string COMMON_SPRITES_PATH = @"Sprites\Common\";
    private const string MANAGED_SOUND_PATH = @"Sound\Managed\";
    private const string MANAGED_FONTS_PATH = @"Fonts\Managed\";
    private const string CSVFILES_PATH = @"CSVFiles\";

    private const string ZOMBIE_FOLDER = "Zombie\\";


    /// <summary>
    /// Maps each scene enum to the Resources folder whose prefabs LoadPrefabs(ESceneName) loads.
    /// </summary>
    private static readonly Dictionary<ESceneName, string> m_sceneNamePool = new Dictionary<ESceneName, string>
    {
        { ESceneName.LOADING, @"Prefabs/Loading" },
        { ESceneName.GAME_SCENE, @"Prefabs/Game" },
        { ESceneName.TITLE, @"Prefabs/Title" },
    };

    /// <summary>
    /// Common and scene prefabs keyed by the exact runtime type of each loaded component, so a
    /// lookup matches only when T is that concrete class, not a base class; both stay null until
    /// LoadPrefabs builds them.
    /// </summary>
    private Dictionary<System.Type, ManagedGameObject> m_commonPrefabs;
    private Dictionary<System.Type, ManagedGameObject> m_scenePrefabs;
    /// <summary>
    /// Map asset ids from the CSV lists to the loaded asset with the matching name; a value is null
    /// when no loaded asset has the listed name.
    /// </summary>
    private Dictionary<int, Sprite> m_managedSprites;
    private Dictionary<int, AudioClip> m_managedSounds;
    private Dictionary<int, Font> m_managedFonts;
    /// <summary>
    /// Set after the first LoadPrefabs call so the common prefab folder is loaded only once in this
    /// manager's lifetime.
    /// </summary>
    private bool m_initialized = false;

    /// <summary>
    /// Load prefabs by enum type, when load other scene assets.
    /// </summary>
    public static void LoadPrefabs(ESceneName e)
    {
        // An enum missing from m_sceneNamePool skips the load and leaves the previous scene
        // prefabs in place.
        if (m_sceneNamePool.TryGetValue(e, out var name))
        {
            instance.LoadPrefabs(name);
        }
    }

    /// <summary>
    /// Get common prefab instance.
    /// </summary>
    public static T GetPrefabInCommon<T>() where T : ManagedGameObject
    {
        // Throws if called before LoadPrefabs has built m_commonPrefabs; returns null when no
        // prefab of exactly type T was loaded.
        if (instance.m_commonPrefabs.TryGetValue(typeof(T), out var prefab))
            return prefab as T;

        return default(T);
    }

    /// <summary>
    /// Get scene prefab instance.
    /// </summary>
    public static T GetPrefabInScene<T>() where T : ManagedGameObject
    {
        // Sees only the set from the most recent LoadPrefabs call, so prefabs from an earlier
        // scene folder are no longer found.
        if (instance.m_scenePrefabs.TryGetValue(typeof(T), out var prefab))
            return prefab as T;

        return default(T);
    }

    /// <summary>
    /// Expects LoadPrefabs to have run, since the zombie section fetches common particle prefabs; a
    /// second call re-parses every CSV and reassigns the managers' fields.
    /// </summary>
    public static void LoadPersistentAssets()
    {
        instance.LoadCommonPersistentAssets();
    }

    protected override void Awake()
    {
        base.Awake();
        // Keeps the manager and its cached dictionaries alive across scene loads.
        DontDestroyOnLoad(this);
    }
    protected override void OnDestroy()
    {
        // Releases this manager's references to the loaded prefabs before the base singleton
        // cleanup runs.
        m_scenePrefabs = null;
        m_commonPrefabs = null;

        base.OnDestroy();
    }
    public void LoadPrefabs(string sceneName)
    {
        if (!m_initialized)
        {

            // Drops any earlier common dictionary before it is rebuilt.
            if (Util.IsNull(m_commonPrefabs) == false)
            {
                m_commonPrefabs.Clear();
                m_commonPrefabs = null;
            }

            // ToDictionary throws ArgumentException if two loaded prefabs share a component type;
            // the debug log inside the key selector runs once per prefab.
            m_commonPrefabs = Resources.LoadAll<ManagedGameObject>(COMMON_PREFAB_PATH).ToDictionary(e =>
            {
                if (Debug.isDebugBuild)
                    Debug.LogFormat("+++ Load prefab in common. [name:{0}]", e);

                // The key is the concrete class, e.g. an AdsInitController prefab is stored under
                // typeof(AdsInitController).
                return e.GetType();
            });

            m_initialized = true;

            if (Debug.isDebugBuild)
            {
                foreach (var it in m_commonPrefabs)
                    Debug.LogFormat("+++ Load prefab in common. [name:{0}, key:{1}]", it.Value, it.Key);
            }
        }

        // Scene prefabs are rebuilt on every call, even when sceneName is the same folder as last
        // time.
        if (Util.IsNull(m_scenePrefabs) == false)
        {
            m_scenePrefabs.Clear();
            m_scenePrefabs = null;
        }

        // The same duplicate-type rule applies here; a folder with no ManagedGameObject prefabs
        // yields an empty dictionary, so every scene lookup then returns null.
        m_scenePrefabs = Resources.LoadAll<ManagedGameObject>(sceneName).ToDictionary(e => e.GetType());

        if (Debug.isDebugBuild)
        {
            foreach (var it in m_scenePrefabs)
                Debug.LogFormat("+++ Load prefab in scene. [name:{0}, key:{1}]", it.Value, it.Key);
        }
    }

    /// <summary>
    /// Each section follows one pattern: load a CSV TextAsset, parse it, then assign or pass the
    /// result to a manager. Sprites come first because the weapon, player and zombie sections all
    /// receive m_managedSprites.
    /// </summary>
    private void LoadCommonPersistentAssets()
    {
        /// Sprites

        TextAsset csvManagedImageList = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_managed_image_list");
        ManagedImagePropertiesParser imageParser = new ManagedImagePropertiesParser(csvManagedImageList);
        Dictionary<int, ManagedImageProperties> imageProperties = imageParser.Parse();

        // Capacity equals the number of parsed ids, since each id gets exactly one entry below.
        m_managedSprites = new Dictionary<int, Sprite>(imageProperties.Keys.Count);

        List<Sprite> sprites = Resources.LoadAll<Sprite>(MANAGED_SPRITES_PATH).ToList();

        foreach (var e in imageProperties)
        {
            var imageProperty = e.Value;

            // Linear search by asset name, so each id costs a pass over the loaded sprites; with
            // duplicate names the first match wins, and with no match null is stored under the id.
            var image = sprites.Find(f => f.name == imageProperty.m_name);
            m_managedSprites.Add(e.Key, image);
        }

        /// Sounds

        TextAsset csvManagedSoundList = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_managed_sound_list");
        ManagedSoundPropertiesParser soundParser = new ManagedSoundPropertiesParser(csvManagedSoundList);
        Dictionary<int, ManagedSoundProperties> soundProperties = soundParser.Parse();

        m_managedSounds = new Dictionary<int, AudioClip>(soundProperties.Keys.Count);

        List<AudioClip> sounds = Resources.LoadAll<AudioClip>(MANAGED_SOUND_PATH).ToList();

        foreach (var e in soundProperties)
        {
            var managedSoundProperty = e.Value;

            var sound = sounds.Find(f => f.name == managedSoundProperty.m_name);
            m_managedSounds.Add(e.Key, sound);
        }
        // Sounds are handed over only after every listed id has been added.
        SoundManager.SetManagedSounds(m_managedSounds);

        /// Fonts

        TextAsset csvManagedFontsList = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_managed_fonts_list");
        // Font rows are read through ManagedSoundPropertiesParser, and only each row's key and
        // m_name are used to match a Font by name.
        ManagedSoundPropertiesParser fontsParser = new ManagedSoundPropertiesParser(csvManagedFontsList);
        Dictionary<int, ManagedSoundProperties> fontsProperties = fontsParser.Parse();

        m_managedFonts = new Dictionary<int, Font>(fontsProperties.Keys.Count);

        List<Font> fonts = Resources.LoadAll<Font>(MANAGED_FONTS_PATH).ToList();

        foreach (var e in fontsProperties)
        {
            var managedFontsProperty = e.Value;

            // Same name lookup as for sprites: an unmatched name stores null under its id.
            var font = fonts.Find(f => f.name == managedFontsProperty.m_name);
            m_managedFonts.Add(e.Key, font);
        }
        LanguageManager.SetManagedFonts(m_managedFonts);

        /// language
        TextAsset csvLanguage = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_language_data");
        LanguageDataPropertiesParser languageParser = new LanguageDataPropertiesParser(csvLanguage);
        var languageData = languageParser.Parse();
        LanguageManager.SetManagedLanguageData(languageData);

        /// pause tip
        TextAsset csvPauseTips = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_pause_tip");
        PauseTipPropertiesParser pauseTipParser = new PauseTipPropertiesParser(csvPauseTips);
        var pauseTipData = pauseTipParser.Parse();
        LanguageManager.SetPauseTip(pauseTipData);

        ///locale weapon

        WeaponManager weaponManager = WeaponManager.instance;

        // The three weapon tables are assigned to WeaponManager first, and the image calls below
        // receive them back through those same fields.
        TextAsset csvWeaponRifle = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_weapon_rifle");
        WeaponPropertiesParser localeLihWeaponRifle = new WeaponPropertiesParser(csvWeaponRifle);
        var weaponRifleData = localeLihWeaponRifle.Parse();
        weaponManager.weaponRifle = weaponRifleData;

        TextAsset csvWeaponHeavy = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_weapon_heavy");
        WeaponPropertiesParser localeLihWeaponHeavy = new WeaponPropertiesParser(csvWeaponHeavy);
        var weaponHeavyData = localeLihWeaponHeavy.Parse();
        weaponManager.weaponHeavy = weaponHeavyData;

        TextAsset csvWeaponMachine = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_weapon_machine");
        WeaponPropertiesParser localeLihWeaponMachine = new WeaponPropertiesParser(csvWeaponMachine);
        var weaponMachineData = localeLihWeaponMachine.Parse();
        weaponManager.weaponMachine = weaponMachineData;

        //Add Image
        weaponManager.InitializeWeaponImage(m_managedSprites, weaponManager.weaponRifle);
        weaponManager.InitializeWeaponImage(m_managedSprites, weaponManager.weaponHeavy);
        weaponManager.InitializeWeaponImage(m_managedSprites, weaponManager.weaponMachine);

        ///weapon upgrade
        TextAsset csvWeaponUpgrade = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_weapon_upgrade_data");
        WeaponUpgradePropertiesParser localeWeaponUpgradeData = new WeaponUpgradePropertiesParser(csvWeaponUpgrade);
        var weaponUpgradeData = localeWeaponUpgradeData.Parse();
        weaponManager.weaponUpgrade = weaponUpgradeData;

        /// weapon bullet
        TextAsset csvWeaponBullet = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_weapon_bullet");
        WeaponBulletPropertiesParser localeWeaponBulletParser = new WeaponBulletPropertiesParser(csvWeaponBullet);
        var weaponBulletData = localeWeaponBulletParser.Parse();
        // Bullet and bullet-tail data are not stored here; they are only passed with the sprite
        // table to their image setup calls.
        weaponManager.InitializeWeaponSetAmmoImage(m_managedSprites, weaponBulletData);


        /// weapon bullet tail
        TextAsset csvWeaponBulletTail = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_weapon_bullet_tail");
        WeaponBulletPropertiesParser localeWeaponBulletParserTail = new WeaponBulletPropertiesParser(csvWeaponBulletTail);
        var weaponBulletDataTail = localeWeaponBulletParserTail.Parse();
        weaponManager.InitializeWeaponSetAmmoTailImage(m_managedSprites, weaponBulletDataTail);

        /// weapon set slot
        TextAsset csvWeaponSetSlot = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_weapon_set_slot");
        WeaponSetSlotPropertiesParser localeWeaponSetSlotParser = new WeaponSetSlotPropertiesParser(csvWeaponSetSlot);
        var weaponSetSlotData = localeWeaponSetSlotParser.Parse();
        weaponManager.InitializeWeaponSetSlotImage(m_managedSprites,weaponSetSlotData) ;


        ///local shop item

        ShopManager localeLihShopSlotsManager = ShopManager.instance;

        // Gold and gem shop tables are assigned to ShopManager fields as parsed.
        TextAsset csvShopSlotGold = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_shop_gold");
        ShopItemPropertiesParser localeLihShopSlotGold = new ShopItemPropertiesParser(csvShopSlotGold);
        var shopSlotGoldData = localeLihShopSlotGold.Parse();
        localeLihShopSlotsManager.m_shopCurrency = shopSlotGoldData;

        TextAsset csvShopGem = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_shop_gem");
        ShopItemPropertiesParser localeLihShopGem = new ShopItemPropertiesParser(csvShopGem);
        var shopGemData = localeLihShopGem.Parse();
        localeLihShopSlotsManager.m_shopGem = shopGemData;


        ///locale plsyer default

        PlayerManager localeLihPlayerDefaultManager = PlayerManager.instance;

        // Player defaults and level-up tables go to PlayerManager; the player weapon, claymore and
        // flame tables below go to the same manager.
        TextAsset csvPlayerDefaultDat = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_player_default_data");
        PlayerDefaultPropertiesParser localeLihPlayerDefault = new PlayerDefaultPropertiesParser(csvPlayerDefaultDat);
        var playerDefaultData = localeLihPlayerDefault.Parse();
        localeLihPlayerDefaultManager.playerDefault = playerDefaultData;

        TextAsset csvLevelData = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_level_data");
        LevelUpPropertiesParser localeLevelUpData = new LevelUpPropertiesParser(csvLevelData);
        var levelUpData = localeLevelUpData.Parse();
        localeLihPlayerDefaultManager.levelUp = levelUpData;


        /// locale player weapon

        TextAsset csvPlayerWeaponData = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_player_weapon_data");
        PlayerWeaponDataPropertiesParser localePlayerWeaponData = new PlayerWeaponDataPropertiesParser(csvPlayerWeaponData);
        var playerWeaponData = localePlayerWeaponData.Parse();
        localeLihPlayerDefaultManager.playerWeaponImage = playerWeaponData;


        //Equip 

        TextAsset csvEquipmentClaymore = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_equipment_claymore");
        EquipmentClaymorePropertiesParser localeEquipmentClaymoreData = new EquipmentClaymorePropertiesParser(csvEquipmentClaymore);
        var equipmentClaymoreProperties = localeEquipmentClaymoreData.Parse();
        localeLihPlayerDefaultManager.playerClaymore = equipmentClaymoreProperties;

        TextAsset csvEquipmentFlame = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_equipment_flame");
        EquipmentFlamePropertiesParser localeEquipmentFlameData = new EquipmentFlamePropertiesParser(csvEquipmentFlame);
        var equipmentFlameProperties = localeEquipmentFlameData.Parse();
        localeLihPlayerDefaultManager.playerFlame = equipmentFlameProperties;

        // Runs after playerWeaponImage and the equipment tables are assigned, fetching the rifle,
        // heavy and machine entries by their Constants weapon-type ids and attaching sprites.
        localeLihPlayerDefaultManager.InitializeWeaponImage(m_managedSprites, localeLihPlayerDefaultManager.GetPlayerWeaponData(Constants.WEAPON_TYPE_RIFLE));
        localeLihPlayerDefaultManager.InitializeWeaponImage(m_managedSprites, localeLihPlayerDefaultManager.GetPlayerWeaponData(Constants.WEAPON_TYPE_HEAVY));
        localeLihPlayerDefaultManager.InitializeWeaponImage(m_managedSprites, localeLihPlayerDefaultManager.GetPlayerWeaponData(Constants.WEAPON_TYPE_MACHINE));


        /// zombie 

        var stageSystem = StageSystemManager.instance;

        TextAsset csvZombieLookProperties = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_zmb_look_properties_list");
        ZombieLookPropertiesParser localeZombieLookProperties = new ZombieLookPropertiesParser(csvZombieLookProperties);
        var lookData = localeZombieLookProperties.Parse();

        // Maps each body part id to a pair of common particle prefabs, the first from the non-Boss
        // class and the second from the Boss class. HEAD, LLEG, RLEG and UPPERSPINE map to null,
        // so readers of this table must null-check the pair. Either prefab in a pair is null if it
        // was not in the common folder.
        var exploBodyParticles = new Dictionary<int, Tuple<ManagedFXGameObject, ManagedFXGameObject>>(4);
        {
            exploBodyParticles.Add((int)BodyPart.HEAD, null);
            exploBodyParticles.Add((int)BodyPart.LARM, new Tuple<ManagedFXGameObject, ManagedFXGameObject>(GetPrefabInCommon<SeldevelExploPartsLeftArmParticle>(), GetPrefabInCommon<SeldevelExploBossPartsLeftArmParticle>()));
            exploBodyParticles.Add((int)BodyPart.RARM, new Tuple<ManagedFXGameObject, ManagedFXGameObject>(GetPrefabInCommon<SeldevelExploPartsRightArmParticle>(), GetPrefabInCommon<SeldevelExploBossPartsRightArmParticle>()));
            exploBodyParticles.Add((int)BodyPart.ALL, new Tuple<ManagedFXGameObject, ManagedFXGameObject>(GetPrefabInCommon<SeldevelExploPartsAllArmsParticle>(), GetPrefabInCommon<SeldevelExploBossPartsAllArmsParticle>()));
            exploBodyParticles.Add((int)BodyPart.LLEG, null);
            exploBodyParticles.Add((int)BodyPart.RLEG, null);
            exploBodyParticles.Add((int)BodyPart.UPPERSPINE, null);
        }

        // The particle table is assigned before GenerateLook receives the look data and the sprite
        // table.
        stageSystem.zombieExploBodyParticle = exploBodyParticles;
        stageSystem.GenerateLook(m_managedSprites, lookData);

        TextAsset csvZombieComponentProperties = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_zmb_component_properties_list");
        ZombieComponentPropertiesParser localeZombieComponentProperties = new ZombieComponentPropertiesParser(csvZombieComponentProperties);
        var componentData = localeZombieComponentProperties.Parse();
        stageSystem.zombiePropertiesContainer = componentData;


        TextAsset csvZombieLineProperties = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_zmb_line_properties_list");
        ZombieLinePropertiesParser localeZombieLineProperties = new ZombieLinePropertiesParser(csvZombieLineProperties);
        var lineData = localeZombieLineProperties.Parse();
        stageSystem.zombieLinePropertiesContainer = lineData;


        TextAsset csvZombieWave = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_zmb_wave_properties_list");
        ZombieWavePropertiesParser localeZombieWaveProperties = new ZombieWavePropertiesParser(csvZombieWave);
        var waveData = localeZombieWaveProperties.Parse();
        stageSystem.zombieWavePropertiesContainer = waveData;


        TextAsset csvStageBackgroundTheme = Resources.Load<TextAsset>(CSVFILES_PATH + "csv_stage_background_theme_list");
        StageBackgroundThemePropertiesParser localeStageBackgroundThemeProperties = new StageBackgroundThemePropertiesParser(csvStageBackgroundTheme);
        var backgroundData = localeStageBackgroundThemeProperties.Parse();
        // Background themes go through the static GenerateBackgroundTheme together with the sprite
        // table.
        var backgroundGenerate = StageSystemManager.GenerateBackgroundTheme(m_managedSprites, backgroundData);

    }




}
