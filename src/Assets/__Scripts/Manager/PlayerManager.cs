/*
 * Keeps the player's runtime stats (hp, level, experience, currency, gems and settings) in memory
 * and writes each change through DataManager, which holds the stored values. Most static methods
 * forward to private Internal methods on the Singleton instance. When no instance exists they
 * return a fallback such as false, 0, -1 or an empty string. DataInit is the entry point: on a
 * first run it seeds storage from the default table, then reads everything back into the
 * properties and derives hp and required experience from the level-up table. For that reason the
 * playerDefault and levelUp tables must be assigned before DataInit runs. Purchase receipts are
 * kept as a list that is serialized with BinaryFormatter into one Base64 string.
 */
using System.Collections.Generic;
using UnityEngine;
using Eppy;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.Purchasing;

/// <summary>
/// Instance members hold cached values and lookup tables, while static members give null-tolerant
/// access so callers need no reference to the instance.
/// </summary>
public class PlayerManager : Singleton<PlayerManager>
{
    #region Attribute
    Dictionary<int, int> m_WeaponSet;
    
    /// <summary>
    /// Kept only in memory and never written through DataManager; InternalDataInit resets it to
    /// false.
    /// </summary>
    bool m_alreadySignInOnce;
    
    /// <summary>
    /// Returns false when no instance exists. Otherwise it returns true when no built-in social id
    /// is stored, or when the temporary id matches that id.
    /// </summary>
    public static bool CanSave()
    {
        var instance = Singleton<PlayerManager>.instance;
        if (Util.IsNull(instance) == false)
        {
            return instance.InternalCanSave();
        }
        
        return false;
    }

    /// <summary>
    /// The first call made while the stored number is below 1000 stores 1000 and returns false.
    /// Every later call then sees 1000 or more and returns true. Without an instance it returns
    /// false and stores nothing.
    /// </summary>
    public static bool AlreadySeenEnding()
    {
        var instance = Singleton<PlayerManager>.instance;
        if (Util.IsNull(instance) == false)
        {
            int number = instance.InternalGetEndingStageNumber();
            if (number < 1000)
            {
                instance.InternalSetEndingStageNumber(1000);
                return false;
            }
            else
            {
                return true;
            }
        }
        
        return false;
    }
    
    #region property
    /// <summary>
    /// maxHp, currHp and reqExp come from the level-up table for the current level and are not
    /// stored. level, currExp, currency and gems mirror the DataManager values loaded in DataInit.
    /// </summary>
    public float maxHp { get; private set; }
    public float currHp { get; private set; }
    public int level { get; private set; }
    public int currExp { get; private set; }
    public int reqExp { get; private set; }
    public long currency { get; private set; }
    public long gems { get; private set; }
    
    public int currentStage { get; set; }       //메인시나리오

    public int currentTutorial { get; set; }    //튜토리얼

    /// <summary>
    /// -1 signals that no instance exists. With an instance, the value is read from DataManager,
    /// not from the cached currentTutorial.
    /// </summary>
    public static int GetPlayerCurrentClearTutorial()
    {
        var instance = Singleton<PlayerManager>.instance;
        if(Util.IsNull(instance) == false)
        {
            return instance.InternalGetPlayerCurrentClearTutorial();
        }

        return -1;
    }

    /// <summary>
    /// Returns 0 when no instance exists; the price formula is in InternalGetClaymoreCost.
    /// </summary>
    static public long GetClaymoreCost()
    {
        if(Singleton<PlayerManager>.instance == null)
        {
            return 0;
        }
        return Singleton<PlayerManager>.instance.InternalGetClaymoreCost();
    }
    public int claymoreCount { get; set; }
    public int flameCount { get; set; }

    public int hitCount { get; set; }
    public int bgmSound { get; set; }       //BGM 사운드
    public int effectSound { get; set; }    //이펙트 사운드
    public int language { get; set; }       //언어
    public bool isCheckServerVesion { get; set; }//초기 실행시 서버버전을 받아오는데 리트라이 중복을 방지함
    public long acquiredCurrency { get; set; }    //게임 플레이 중 획득한 화폐 (게임에서 돌아왔을 때 보여주는 용도로 사용)

    /// <summary>
    /// Lookup tables keyed by level or weapon type, assigned from outside. playerDefault and
    /// levelUp are read without a null check, so they must be set before DataInit or any cost or
    /// level lookup.
    /// </summary>
    public Dictionary<int, PlayerDefaultProperties> playerDefault { get; set; }
    public Dictionary<int, LevelUpProperties> levelUp { get; set; }
    /// <summary>
    /// playerWeaponImage maps weapon type to index to weapon data. weaponImage maps weapon type to
    /// image index to sprite and is filled by InitializeWeaponImage.
    /// </summary>
    public Dictionary<int, Dictionary<int, PlayerWeaponDataProperties>> playerWeaponImage { get; set; }
    public Dictionary<int, EquipmentClaymoreProperties> playerClaymore { get; set; }
    public Dictionary<int, EquipmentFlameProperties> playerFlame { get; set; }
    public Dictionary<int, Dictionary<int, Sprite>> weaponImage { get; set; }
    #endregion property
    
    #region Employment
    public float setReload { get; set; }
    public float setCurrency { get; set; }
    public float setHp { get; set; }
    #endregion Employment
    
    /// <summary>
    /// Reads the in-memory sign-in flag, which is false when no instance exists.
    /// </summary>
    public static bool IsAlreadySignInOnce()
    {
        var instance = Singleton<PlayerManager>.instance;
        if(Util.IsNull(instance) == false)
        {
            return Singleton<PlayerManager>.instance.InternalIsAlreadySignInOnce();
        }

        return false;
    }

    public static void AlreadySignInOnce(bool flag)
    {
        Singleton<PlayerManager>.instance?.InternalAlreadySignInOnce(flag);
    }
    #endregion Attribute

    #region Method
    static public long GetFlameCost()
    {
        if (Singleton<PlayerManager>.instance == null)
        {
            return 0;
        }
        return Singleton<PlayerManager>.instance.InternalGetFlameCost();
    }
    public static void SetPlayerCurrentClearTutorial(int tutorial)
    {
        Singleton<PlayerManager>.instance?.InternalSetPlayerCurrentClearTutorial(tutorial);
    }
    /// <summary>
    /// Adding gems does not clamp the result, while MinusGems floors it at zero. Both paths update
    /// the cached value and storage together.
    /// </summary>
    public static void AddGems(long value)
    {
        Singleton<PlayerManager>.instance?.InternalAddGems(value);
    }
    /** 튜토리얼 가이드 진행여부 확인 */
    public static bool IsGuidable()
    {
        return DataManager.IsGuidable();
    }
    /** 튜토리얼 가이드 진행여부 설정 */
    public static void SetGuidable(bool flag)
    {
        DataManager.SetGuidable(flag);
    }
    public static bool IsTutorialOver()
    {
        return DataManager.IsTutorialOver();
    }
    public static void SetTutorialOver(bool flag)
    {
        DataManager.SetTutorialOver(flag);
    }
    public static void MinusGems(long value)
    {
        Singleton<PlayerManager>.instance?.InternalMinusGems(value);
    }    
    /// <summary>
    /// Writes only to storage; the level and currExp properties pick up the new values on the next
    /// DataInit.
    /// </summary>
    public static void SetLevel(int level)
    {
        Singleton<PlayerManager>.instance?.InternalSetLevel(level);
    }
    public static void SetCurrExp(int exp)
    {
        Singleton<PlayerManager>.instance?.InternalSetCurrExp(exp);
    }
    public static void AddCurrency(long value)
    {
        Singleton<PlayerManager>.instance?.InternalAddCurrency(value);
    }
    public static void MinusCurrency(long value)
    {
        Singleton<PlayerManager>.instance?.InternalMinusCurrency(value);
    }
    public static void DataInit()
    {
        Singleton<PlayerManager>.instance?.InternalDataInit();
    }
    public static void RecoveryPlayerHp()
    {
        Singleton<PlayerManager>.instance?.InternalRecoveryPlayerHp();
    }
    public static void AddMaxHp(float addHp)
    {
        Singleton<PlayerManager>.instance?.InternalAddMaxHp(addHp);
    }

    public static void TakeDamage(float damage)
    {
        Singleton<PlayerManager>.instance?.InternalTakeDamage(damage);
    }

    /// <summary>
    /// Stored as 1 for true and 0 for false. The getter treats only 1 as agreed, so any other
    /// stored value reads as false.
    /// </summary>
    public static void SetTermsOfServiceAgree(bool flag)
    {
        Singleton<PlayerManager>.instance?.InternalSetTermsOfServiceAgree(flag ? 1 : 0);
    }

    /** 서비스 이용약관 동의여부 확인 */
    public static bool GetTermsOfServiceAgree()
    {
        if (Singleton<PlayerManager>.instance == null)
        {
            return false;
        }
        return Singleton<PlayerManager>.instance.InternalGetSetTermsOfServiceAgree();
    }
    public static bool IsDie()
    {
        if(Singleton<PlayerManager>.instance == null)
        {
            return false;
        }
        return Singleton<PlayerManager>.instance.InternalIsDie();
    }   
    public static void AddExp(int value)
    {
        Singleton<PlayerManager>.instance?.InternalAddExp(value);
    }
    /// <summary>
    /// Tells whether adding value reaches reqExp. InternalAddExp calls this static form too, so it
    /// reads the same singleton.
    /// </summary>
    public static bool IsLevelUp(int value)
    {
        if (Singleton<PlayerManager>.instance == null)
        {
            return false;
        }
        return Singleton<PlayerManager>.instance.InternalIsLevelUp(value);
    }
    
    /** 암바(상점) 처음 오픈 체크 */
    public static void SetFirstArmory(int value)
    {
        Singleton<PlayerManager>.instance?.InternalSetFirstArmory(value);
    }

    /** 암바(상점) 처음 오픈 체크 */
    public static int GetFirstArmory()
    {
        var instance = Singleton<PlayerManager>.instance;
        if (Util.IsNull(instance))
        {
            return 0;
        }

        return instance.InternalGetFirstArmory();
    }

    /** 임시 소셜 계정 아이디 설정 */
    public static void SetTemporarySocialUserId(string id)
    {
        Singleton<PlayerManager>.instance?.InternalSetTemporarySocialUserId(id);
    }

    /** 임시 소셜 계정 아이디 획득 */
    public static string GetTemporarySocialUserId()
    {
        var instance = Singleton<PlayerManager>.instance;
        if (Util.IsNull(instance) == false)
        {
            return Singleton<PlayerManager>.instance.InternalGetTemporarySocialUserId();
        }

        return "";
    }
    /// <summary>
    /// DontDestroyOnLoad keeps the manager and its cached values across scene loads.
    /// </summary>
    protected override void Awake()
    {
        DontDestroyOnLoad(this);
        base.Awake();
        
    }
    #region Armory
    /// <summary>
    /// The armory accessors keep no cache and go straight to DataManager on each call.
    /// </summary>
    public int GetPlayerWeaponLevel(int weaponType, int weaponIndex)
    {
        return DataManager.GetPlayerWeaponLevel(weaponType, weaponIndex);
    }

    public void SetPlayerWeaponLevel(int weaponType, int weaponIndex, int weaponLevel)
    {
        DataManager.SetPlayerWeaponLevel(weaponType, weaponIndex, weaponLevel);
    }
    /** 무기타입으로 저장되어있는 인덱스 얻음 */
    public int GetPlayerWeaponIndex(int weaponType)
    {
        return DataManager.GetPlayerWeaponIndex(weaponType);
    }

    public int GetPlayerSelectedWeaponSlot()
    {
        return DataManager.GetPlayerSelectedWeaponSlot();
    }

    public void SetPlayerWeaponIndex(int weaponType, int index)
    {
        DataManager.SetPlayerWeaponIndex(weaponType, index);
    }
    public void SetPlayerCurrentClearStage(int stage)
    {
        DataManager.SetPlayerCurrentClearStage(stage);
    }

    public int GetPlayerCurrentClearStage()
    {
        return DataManager.GetPlayerCurrentClearStage();
    }

    public int GetArmoryWeaponNewIcon(int weaponType, int weaponIndex)
    {
        return DataManager.GetArmoryWeaponNewIcon(weaponType, weaponIndex);
    }

    public void SetArmoryWeaponNewIcon(int weaponType, int weaponIndex, int newIcon)
    {
        DataManager.SetArmoryWeaponNewIcon(weaponType, weaponIndex, newIcon);
    }
    #endregion Armory
    #region Data
    /// <summary>
    /// Returns the claymore row for the given level. TryGetValue always overwrites the out
    /// variable, so a missing level yields the type's default value.
    /// </summary>
    public EquipmentClaymoreProperties GetClaymoreProperties(int level)
    {
        EquipmentClaymoreProperties Claymore = new EquipmentClaymoreProperties();
        bool found = playerClaymore.TryGetValue(level, out Claymore);
        if (found)
        {
            return Claymore;
        }

        return Claymore;
    }

    /// <summary>
    /// Same lookup pattern as GetClaymoreProperties, applied to the flame table.
    /// </summary>
    public EquipmentFlameProperties GetFlameProperties(int level)
    {
        EquipmentFlameProperties Flame = new EquipmentFlameProperties();
        bool found = playerFlame.TryGetValue(level, out Flame);
        if (found)
        {
            return Flame;
        }

        return Flame;
    }
    /// <summary>
    /// Two-level lookup, first by weapon type and then by index. A missing type or index returns
    /// the default value that TryGetValue leaves in the out variable.
    /// </summary>
    public PlayerWeaponDataProperties GetPlayerWeaponInfo(int weaponType, int index)
    {
        PlayerWeaponDataProperties temp = new PlayerWeaponDataProperties();
        Dictionary<int, PlayerWeaponDataProperties> tempDict = null;
        bool found1 = playerWeaponImage.TryGetValue(weaponType, out tempDict);
        if (found1)
        {
            bool found2 = tempDict.TryGetValue(index, out temp);
            if (found2)
            {
                return temp;
            }            
        }
        return temp;
    }

    /// <summary>
    /// Resolves a sprite in two steps: the weapon data for the type and index gives m_imageIndex,
    /// which is then looked up under the same type in weaponImage. A missing table or key at any
    /// step returns null. Example: type 1, index 3 with m_imageIndex 7 returns weaponImage[1][7] if
    /// that entry exists.
    /// </summary>
    public Sprite GetWeaponImage(int weaponType, int index)
    {
        Sprite tempImage = null;
        Dictionary<int, Sprite> tempDict = null;
        PlayerWeaponDataProperties properties = new PlayerWeaponDataProperties();

        Dictionary<int, PlayerWeaponDataProperties> tempPlayerWeaponData = GetPlayerWeaponData(weaponType);

        if(tempPlayerWeaponData == null)
        {
            return tempImage;
        }

        if (false == tempPlayerWeaponData.TryGetValue(index, out properties))
        {
            return tempImage;
        }

        if(weaponImage == null)
        {
            return tempImage;
        }
        
        bool found = weaponImage.TryGetValue(weaponType, out tempDict);
        if(found)
        {
            bool found2 = tempDict.TryGetValue(properties.m_imageIndex, out tempImage);
            if(found2)
            {
                return tempImage;
            }
        }
          
        return tempImage;
    }

    /// <summary>
    /// Returns null when the table is unset or the type is absent.
    /// </summary>
    public Dictionary<int, PlayerWeaponDataProperties> GetPlayerWeaponData(int weaponType)
    {
        Dictionary<int, PlayerWeaponDataProperties> tempDict = null;
        if(playerWeaponImage == null)
        {
            return tempDict;
        }
        bool found = playerWeaponImage.TryGetValue(weaponType, out tempDict);
        if(found)
        {
            return tempDict;
        }

        return tempDict;
    }

    /// <summary>
    /// Groups sprites by weapon type. For each weapon data entry, the sprite found in img at its
    /// m_imageIndex is stored under its m_weaponType. Entries whose image is missing from img are
    /// skipped. When two entries share a type and an image index, only the first sprite is kept.
    /// The outer dictionary survives between calls, so repeated calls merge into it rather than
    /// replace it.
    /// </summary>
    public void InitializeWeaponImage(Dictionary<int, Sprite> img, Dictionary<int, PlayerWeaponDataProperties> weaponType)
    {
        if(weaponImage == null)
        {
            weaponImage = new Dictionary<int, Dictionary<int, Sprite>>();
        }

        Sprite temp = null;

        foreach (var definedPair in weaponType)
        {
            bool found = img.TryGetValue(definedPair.Value.m_imageIndex, out temp);
            if(found)
            {
                // Used only when the weapon type is new to weaponImage; otherwise the sprite is
                // added to the existing inner dictionary.
                Dictionary<int, Sprite> tempSprite = new Dictionary<int, Sprite>();
                tempSprite.Add(definedPair.Value.m_imageIndex, temp);
    
                if (weaponImage.ContainsKey(definedPair.Value.m_weaponType))
                {
                    if(!weaponImage[definedPair.Value.m_weaponType].ContainsKey(definedPair.Value.m_imageIndex))
                    {
                        weaponImage[definedPair.Value.m_weaponType].Add (definedPair.Value.m_imageIndex, temp);
                    }
                }
                else
                {
                    weaponImage.Add(definedPair.Value.m_weaponType, tempSprite);
                }
            }

        }
    }


    /// <summary>
    /// The default row is always read from key 1. The cost formulas and the first-run setup both
    /// read it through this method.
    /// </summary>
    public PlayerDefaultProperties GetPlayerDefaultProperties()
    {
        PlayerDefaultProperties Default = new PlayerDefaultProperties();
        bool found = playerDefault.TryGetValue(1, out Default);
        if (found)
        {
            return Default;
        }

        return Default;
    }

    /// <summary>
    /// Keyed by player level. DataInit, InternalAddMaxHp and InternalAddExp use it to get reqExp
    /// and maxHp.
    /// </summary>
    public LevelUpProperties GetLevelUp(int playerLevel)
    {
        LevelUpProperties Default = new LevelUpProperties();
        bool found = levelUp.TryGetValue(playerLevel, out Default);
        if (found)
        {
            return Default;
        }

        return Default;
    }
    #endregion Data

    #region Config
    /// <summary>
    /// Caches and stores the setting only. SoundManager takes its sound states from storage in
    /// InternalDataInit, not here.
    /// </summary>
    public void SetPlayerBGMSound(int state)
    {
        this.bgmSound = state;
        DataManager.SetPlayerBGMSound(bgmSound);
    }

    public void SetPlayerEffectSound(int state)
    {
        this.effectSound = state;
        DataManager.SetPlayerEffectSound(effectSound);
    }

    /** 언어 설정 */
    public void SetPlayerLanguage(int language)
    {
        this.language = language;
        DataManager.SetPlayerLanguage(this.language);
    }
    #endregion Config
    #region Internal

    /// <summary>
    /// First-run seeding. It writes level, currency, gems and the sound settings from the default
    /// row, and sets level 1 for the default weapon of each of the three weapon types. The language
    /// comes from the device: Korean and Japanese map to their regions and every other language
    /// maps to English. CompleteSettingPlayerDefault is called after these writes, and the tutorial
    /// counter is reset to 0.
    /// </summary>
    void InternalInitPlayerDefault()
    {
        var Default = GetPlayerDefaultProperties();
        DataManager.SetPlayerLevel(Default.m_level);
        DataManager.SetPlayerCurrency(Default.m_currency);
        DataManager.SetPlayerGems(Default.m_gems);
        DataManager.SetPlayerWeaponLevel(Constants.WEAPON_TYPE_RIFLE, Default.m_rifleIndex, 1);
        DataManager.SetPlayerWeaponLevel(Constants.WEAPON_TYPE_HEAVY, Default.m_heavyIndex, 1);
        DataManager.SetPlayerWeaponLevel(Constants.WEAPON_TYPE_MACHINE, Default.m_machineIndex, 1);
        DataManager.SetPlayerBGMSound(Default.m_backgroundMusic);
        DataManager.SetPlayerEffectSound(Default.m_soundEffect);
        var language = Application.systemLanguage;
        if( language == SystemLanguage.Korean)
        {
            DataManager.SetPlayerLanguage(Constants.LANGUAGE_REGION_KR);
        }
        else if( language == SystemLanguage.Japanese)
        {
            DataManager.SetPlayerLanguage(Constants.LANGUAGE_REGION_JP);
        }
        else
        {
            DataManager.SetPlayerLanguage(Constants.LANGUAGE_REGION_EN);
        }     
        DataManager.CompleteSettingPlayerDefault();
        InternalSetPlayerCurrentClearTutorial(0);
           
    }

    /// <summary>
    /// Updates the cached currentTutorial and storage together so the two stay in step.
    /// </summary>
    void InternalSetPlayerCurrentClearTutorial(int tutorial)
    {
        this.currentTutorial = tutorial;
        DataManager.SetPlayerCurrentClearTutorial(tutorial);
    }
    int InternalGetPlayerCurrentClearTutorial()
    {
        return DataManager.GetPlayerCurrentClearTutorial();
    }

    public void InternalAddGems(long value)
    {
        this.gems += value;
        DataManager.SetPlayerGems(this.gems);
    }
    /// <summary>
    /// Floors the result at zero instead of letting it go negative. For example, 30 gems minus 50
    /// stores 0.
    /// </summary>
    public void InternalMinusGems(long value)
    {
        this.gems -= value;

        if (this.gems < 0)
        {
            this.gems = 0;
        }

        DataManager.SetPlayerGems(this.gems);
    }
    void InternalSetLevel(int level)
    {
        DataManager.SetPlayerLevel(level);
    }

    void InternalSetCurrExp(int exp)
    {
        DataManager.SetPlayerCurrentExp(exp);
    }

    /// <summary>
    /// Adds without clamping; MinusCurrency floors the result at zero, as MinusGems does.
    /// </summary>
    void InternalAddCurrency(long value)
    {
        this.currency += value;
        DataManager.SetPlayerCurrency(this.currency);
    }
    void InternalMinusCurrency(long value)
    {
        this.currency -= value;

        if (this.currency < 0)
        {
            this.currency = 0;
        }

        DataManager.SetPlayerCurrency(this.currency);
    }

    /// <summary>
    /// Order matters here. On a first run the defaults are written first so the reads below can see
    /// them. hp is derived rather than stored, so it starts full at the level's maxHp.
    /// SetBGMSoundState and SetEffectSoundState are called without a null check, so the
    /// SoundManager instance must already exist.
    /// </summary>
    void InternalDataInit()
    {
        if (DataManager.CanSettingPlayerDefault() == true)
        {
            this.InternalInitPlayerDefault();
        }

        this.level = DataManager.GetPlayerLevel();
        this.currency = DataManager.GetPlayerCurrency();
        this.gems = DataManager.GetPlayerGems();
        this.currExp = DataManager.GetPlayerCurrentExp();
        this.currentStage = DataManager.GetPlayerCurrentClearStage();
        this.currentTutorial = DataManager.GetPlayerCurrentClearTutorial();
        this.bgmSound = DataManager.GetPlayerBGMSound();
        this.effectSound = DataManager.GetPlayerEffectSound();
        SoundManager.SetBGMSoundState(bgmSound);//DB에 저장되어 있는 사운드 수치에 맞춰서 BGM설정
        SoundManager.SetEffectSoundState(effectSound);////DB에 저장되어 있는 사운드 수치에 맞춰서 Effect설정

        this.language = DataManager.GetPlayerLanguage();

        LevelUpProperties levelup = this.GetLevelUp(this.level);
        this.reqExp = levelup.m_reqExp;
        this.maxHp = levelup.m_maxHp;
        this.currHp = maxHp;

        this.isCheckServerVesion = false;

        m_alreadySignInOnce = false;

        // An empty list is set first so the receipt calls work even when nothing is stored.
        // InternalGetReceipt then replaces it with the decoded list if one exists.
        this.m_playerReceipt = new List<PlayerReceipt>();
        InternalGetReceipt();
    }
    /** 무통장 결제시 보유할 구매 영수증 */
    public List<PlayerReceipt> m_playerReceipt { get; set; }
    public static void AddPlayerReceipt(int key,string productName, string receipt)
    {
        Singleton<PlayerManager>.instance?.InternalAddPlayerReceipt(key, productName, receipt);
    }

    public static void DeletePlayerReceipt(int key)
    {
        Singleton<PlayerManager>.instance?.InternalDeletePlayerReceipt(key);
    }

    /// <summary>
    /// Removes the first receipt whose m_key matches, and removes nothing if none matches. The
    /// stored copy is rewritten in every case.
    /// </summary>
    void InternalDeletePlayerReceipt(int key)
    {
        PlayerReceipt temp = m_playerReceipt.Find(item => item.m_key == key);
        if (m_playerReceipt.Contains(temp))
        {
            m_playerReceipt.Remove(temp);
        }
        
        InternalSetReceipt();
    }
    /// <summary>
    /// Keys are not checked for duplicates, so the same key can be added twice. Each add rewrites
    /// the whole stored list.
    /// </summary>
    void InternalAddPlayerReceipt(int key,string productName, string receipt)
    {
        m_playerReceipt.Add(new PlayerReceipt()
        {
            m_key = key,
            m_productName = productName,
            m_receipt = receipt
        });
        InternalSetReceipt();
    }

    /// <summary>
    /// Serializes the whole list with BinaryFormatter and stores it through DataManager as one
    /// Base64 string, replacing the previous value.
    /// </summary>
    void InternalSetReceipt()
    {
        BinaryFormatter bf = new BinaryFormatter();
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        bf.Serialize(ms, this.m_playerReceipt);
        DataManager.SetReceipt(System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// An empty or missing stored string leaves the current list untouched. The binder limits which
    /// types the formatter may resolve while reading.
    /// </summary>
    void InternalGetReceipt()
    {
        string receipt = DataManager.GetReceipt();
        if (!string.IsNullOrEmpty(receipt))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new ReceiptBinder();
            System.IO.MemoryStream ms = new System.IO.MemoryStream(System.Convert.FromBase64String(receipt));
            this.m_playerReceipt = (List<PlayerReceipt>)bf.Deserialize(ms);
        }
    }

    /** 저장된 영수증 목록 외의 타입은 역직렬화하지 않음 */
    sealed class ReceiptBinder : System.Runtime.Serialization.SerializationBinder
    {
        /// <summary>
        /// Returning null lets the formatter resolve the type by its default rules. That happens
        /// only for PlayerReceipt itself or for a generic List whose type argument is
        /// PlayerReceipt. Any other type name throws a SerializationException carrying that name,
        /// and the exception propagates out of InternalGetReceipt and DataInit.
        /// </summary>
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            string receiptTypeName = typeof(PlayerReceipt).FullName;
            if (typeName == receiptTypeName
                || typeName.StartsWith("System.Collections.Generic.List`1[[" + receiptTypeName + ",", System.StringComparison.Ordinal))
            {
                return null;
            }

            throw new System.Runtime.Serialization.SerializationException(typeName);
        }
    }

    int InternalGetEndingStageNumber()
    {
        return DataManager.GetAlreadySeenEndingStageNumber();
    }

    void InternalSetEndingStageNumber(int endingNumber)
    {
        DataManager.SetAlreadySeenEndingStageNumber(endingNumber);
    }

    /// <summary>
    /// Refills hp to the current maxHp, which may include a bonus from InternalAddMaxHp.
    /// </summary>
    void InternalRecoveryPlayerHp()
    {
        currHp = maxHp;
    }

    /// <summary>
    /// The bonus is applied to the level table's base value, not to the current maxHp, so calls do
    /// not stack. For example, base 100 with AddMaxHp(20) called twice gives 120, not 140. currHp
    /// is lowered if it now exceeds maxHp but is never raised.
    /// </summary>
    void InternalAddMaxHp(float addHp)
    {
        LevelUpProperties levelup = this.GetLevelUp(this.level);
        this.maxHp = levelup.m_maxHp + addHp;

        if(currHp > maxHp)
        {
            currHp = maxHp;
        }
    }
    /// <summary>
    /// Floors hp at 0, which is the value InternalIsDie treats as dead.
    /// </summary>
    void InternalTakeDamage(float damage)
    {
        currHp -= damage;
        if(currHp <= 0)
        {
            currHp = 0;
        }
    }

    bool InternalIsDie()
    {
        if(currHp <= 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Experience is ignored once the level reaches MAX_LEVEL. A level-up carries the overflow into
    /// the new level: currExp 80, reqExp 100 and value 50 give 130 - 100 = 30 at the next level.
    /// Only one level is gained per call, even if the leftover already reaches the next reqExp. The
    /// new level's table row then resets reqExp and maxHp and refills hp.
    /// </summary>
    void InternalAddExp(int value)
    {
        if (level >= Constants.MAX_LEVEL)
            return;
        
        if (IsLevelUp(value))
        {
            currExp += value;
            int tempExp = currExp - reqExp; //넘치는 경험치

            currExp = tempExp; //현재 경험치
            level += 1; //레벨 증가
            DataManager.SetPlayerLevel(level);
            DataManager.SetPlayerCurrentExp(tempExp);

            LevelUpProperties levelup = this.GetLevelUp(this.level);
            this.reqExp = levelup.m_reqExp;
            this.maxHp = levelup.m_maxHp;
            this.currHp = maxHp;

            // Reports the new level as a string parameter named level.
            SeldevelUserEventManager.AddEventWithCustomParameters("l3d9vi",
                new Tuple<string,string>("level", level.ToString()));
        }
        else
        {
            currExp += value;
            DataManager.SetPlayerCurrentExp(currExp);
        }
    }

    bool InternalIsLevelUp(int value)
    {
        if (currExp + value >= reqExp)
            return true;
        return false;
    }

    void InternalSetTermsOfServiceAgree(int state)
    {
        DataManager.SetTermsOfServiceAgree(state);
    }

    bool InternalGetSetTermsOfServiceAgree()
    {
        return DataManager.GetTermsOfServiceAgree() == 1;
    }

    /// <summary>
    /// The price grows linearly with use: base + claymoreCount * increment. For example, base 100,
    /// increment 50 and count 2 give 200. The default row is looked up twice per call.
    /// </summary>
    long InternalGetClaymoreCost()
    {
        return (GetPlayerDefaultProperties().m_claymoreCost + claymoreCount * GetPlayerDefaultProperties().m_increaseClaymoreCost);
    }

    /// <summary>
    /// Same formula, using the flame cost fields and flameCount.
    /// </summary>
    long InternalGetFlameCost()
    {
        return (GetPlayerDefaultProperties().m_flameCost + flameCount * GetPlayerDefaultProperties().m_increaseFlameCost);
    }

    #region Shop
    void InternalSetFirstArmory(int value)
    {
        DataManager.SetFirstArmory(value);
    }

    int InternalGetFirstArmory()
    {
        return DataManager.GetFirstArmory();
    }
    #endregion Shop

    #region Temporary Social User
    /// <summary>
    /// Held only in memory. CanSave compares it with the built-in social id read from DataManager.
    /// </summary>
    public string temporarySocialUserId { get; private set; }

    void InternalSetTemporarySocialUserId(string id)
    {
        temporarySocialUserId = id;
    }
    
    string InternalGetTemporarySocialUserId()
    {
        return this.temporarySocialUserId;
    }
    #endregion Temporary Social User

    #region   Save
    bool InternalCanSave()
    {
        return InternalMatchOrEmptySocialUserId();
    }

    /// <summary>
    /// An empty or missing built-in id allows saving. Otherwise the two ids must match exactly
    /// under an ordinal comparison, so an unset temporary id blocks saving.
    /// </summary>
    bool InternalMatchOrEmptySocialUserId()
    {
        var builtInSocialUserId = DataManager.GetBuiltInSocialUserId();
        if (string.IsNullOrEmpty(builtInSocialUserId))
        {
            return true;
        }
        
        return string.Equals(temporarySocialUserId, builtInSocialUserId);
    }

    public static void SetTemporarySocialUserEmail(string email)
    {
        Singleton<PlayerManager>.instance?.InternalSetTemporarySocialUserEmail(email);
    }

    public static string GetTemporarySocialUserEmail()
    {
        var instance = Singleton<PlayerManager>.instance;
        if (Util.IsNull(instance) == false)
        {
            return Singleton<PlayerManager>.instance.InternalGetTemporarySocialUserEmail();
        }

        return "";
    }
    
    /// <summary>
    /// Held only in memory like the temporary id, but it plays no part in the save check.
    /// </summary>
    public string temporarySocialUserEmail { get; private set; }

    void InternalSetTemporarySocialUserEmail(string email)
    {
        temporarySocialUserEmail = email;
    }
    
    string InternalGetTemporarySocialUserEmail()
    {
        return this.temporarySocialUserEmail;
    }
    #endregion Save

    bool InternalIsAlreadySignInOnce()
    {
        return m_alreadySignInOnce;
    }

    void InternalAlreadySignInOnce(bool flag)
    {
        m_alreadySignInOnce = flag;
    }
    #endregion  Internal
    #endregion
}
