using UnityEngine;
using System.Text;

/// <summary>
/// 사이클건(가제) 데이터에 관한 각종 처리를 하는 static class. <br />
/// </summary>
public static class DataManager {

    #region Function
    /// <summary>
    /// 데이터 셋팅이 초기와 같은 조건이냐?
    /// </summary>
    public static bool CanSettingPlayerDefault()
    {
        //처음 실행한 건지
        if (!PlayerPrefs.HasKey("PlayerDefaultInfo"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 데이터 초기화 완료
    /// </summary>
    public static void CompleteSettingPlayerDefault()
    {
        //처음 실행한 건지
        if (!PlayerPrefs.HasKey("PlayerDefaultInfo"))
        {
            // This only creates the flag. An existing key keeps its value, so a stored 0 is never
            // turned back into 1 here.
            PlayerPrefs.SetInt("PlayerDefaultInfo", 1);
        }
    }

    /// <summary>
    /// 데이플 셋팅 플래그 완료 체크
    /// 0 안함, 1 초기화완료
    /// </summary>
    public static void SetCompleteSettingPlayerDefault(int state)
    {
        //처음 실행한 건지
        if (!PlayerPrefs.HasKey("PlayerDefaultInfo"))
        {
            PlayerPrefs.SetInt("PlayerDefaultInfo", 0);
        }

        // Any int is stored as given; the docs use 0 for not done and 1 for done. Once any value
        // is written, even 0, CanSettingPlayerDefault returns false.
        PlayerPrefs.SetInt("PlayerDefaultInfo", state);
    }

    /// <summary>
    /// 데이플 셋팅 플래그 완료 체크
    /// 0 안함, 1 초기화완료
    /// </summary>
    public static int GetCompleteSettingPlayerDefault()
    {
        //처음 실행한 건지
        if (!PlayerPrefs.HasKey("PlayerDefaultInfo"))
        {
            PlayerPrefs.SetInt("PlayerDefaultInfo", 0);
        }

        // A missing key has just been written as 0, so a fresh install reads 0 here, not the
        // fallback 1.
        return PlayerPrefs.GetInt("PlayerDefaultInfo", 1);
    }

    /// <summary>
    /// 플레이어의 레벨을 저장한다.
    /// </summary>
    public static void SetPlayerLevel(int level)
    {
        // Levels are kept within 1..30. For example, 0 is saved as 1 and 45 as 30.
        level = Mathf.Clamp(level, 1, 30);
        PlayerPrefs.SetInt("PlayerLevel", level);
    }
    /// <summary>
    /// 저장된 플레이어의 레벨을 불러온다.
    /// </summary>
    public static int GetPlayerLevel()
    {
        if (!PlayerPrefs.HasKey("PlayerLevel"))
        {
            // The first read creates the key with level 1, the lowest value SetPlayerLevel allows.
            PlayerPrefs.SetInt("PlayerLevel", 1);
        }

        return PlayerPrefs.GetInt("PlayerLevel");
    }
	/// <summary>
	/// 플레이어의 총 골드를 저장한다.
	/// </summary>
	public static void SetPlayerCurrency (long currency)
	{
        if (!PlayerPrefs.HasKey("PlayerCurrency"))
        {
            PlayerPrefs.SetString("PlayerCurrency", "0");
        }

		// PlayerPrefs has no 64-bit integer setter, so the amount is kept as decimal text to hold
		// values beyond int range.
		PlayerPrefs.SetString ("PlayerCurrency", string.Format ("{0}", currency));
	}

	/// <summary>
	/// 저장된 플레이어의 총 골드를 불러온다.
	/// </summary>
	public static long GetPlayerCurrency ()
	{
        if (!PlayerPrefs.HasKey("PlayerCurrency"))
        {
            PlayerPrefs.SetString("PlayerCurrency", "0");
        }
	
		string info = PlayerPrefs.GetString ("PlayerCurrency");

		long gold;
		// Text that fails to parse reads as 0 gold rather than throwing.
		if (Util.TryParseToLong (info, out gold)) {
			return gold;
		}
		return 0;
	}

	/// <summary>
	/// 플레이어의 총 Jewel를 저장한다.
	/// </summary>
	public static void SetPlayerGems (long gems)
	{
        if (!PlayerPrefs.HasKey("PlayerGems"))
        {
            PlayerPrefs.SetString("PlayerGems", "0");
        }

		// This is stored as text for the same reason as the currency: a long does not fit
		// PlayerPrefs' int slot.
		PlayerPrefs.SetString ("PlayerGems", string.Format ("{0}", gems));
	}

	/// <summary>
	/// 저장된 플레이어의 총 Jewel를 불러온다.
	/// </summary>
	public static long GetPlayerGems ()
	{
        if (!PlayerPrefs.HasKey("PlayerGems"))
        {
            PlayerPrefs.SetString("PlayerGems", "0");
        }
	
		string info = PlayerPrefs.GetString ("PlayerGems");

		long gold;
		// Text that cannot be parsed reads as 0 gems.
		if (Util.TryParseToLong (info, out gold)) {
			return gold;
		}
		return 0;
	}

    /// <summary>
    /// 현재 플레이어 경험치 저장
    /// </summary>
    public static void SetPlayerCurrentExp(int exp)
	{
        if (!PlayerPrefs.HasKey("PlayerCurrentExp"))
        {
            PlayerPrefs.SetInt("PlayerCurrentExp", 0);
        }

        PlayerPrefs.SetInt("PlayerCurrentExp", exp);
	}

    /// <summary>
    /// 현재 플레이어 경험치 불러오기
    /// </summary>
    public static int GetPlayerCurrentExp()
	{
        if (!PlayerPrefs.HasKey("PlayerCurrentExp"))
        {
            PlayerPrefs.SetInt("PlayerCurrentExp", 0);
        }

        return PlayerPrefs.GetInt("PlayerCurrentExp");
	}


    /// <summary>
    /// 프롤로그 가이드 사용했는지 체크하는 기능
    /// </summary>
    public static void SetGuidable( bool flag)
	{
        if (!PlayerPrefs.HasKey("PlayerGuidable"))
        {
            PlayerPrefs.SetInt("PlayerGuidable", 1);
        }

        PlayerPrefs.SetInt("PlayerGuidable",flag ? 1 : 0);
	}

    /// <summary>
    /// 프롤로그 가이드 사용했는지 체크하는 기능
    /// </summary>
    public static bool IsGuidable()
	{
		int guidable = 0;

        if (!PlayerPrefs.HasKey("PlayerGuidable"))
        {
            // A missing key counts as 1, so the prologue guide is on for a first run.
            PlayerPrefs.SetInt("PlayerGuidable", 1);
        }

        guidable = PlayerPrefs.GetInt("PlayerGuidable");

		// Only a stored 1 means true; 0 or any other number reads as false.
		return guidable == 1 ? true : false;
	}


    /// <summary>
    /// 프롤로그 튜토리얼 마지막 스테이지
    /// </summary>
    public static void SetTutorialOver(bool flag)
    {
        if (!PlayerPrefs.HasKey("PlayerTutorialOver"))
        {
            PlayerPrefs.SetInt("PlayerTutorialOver", 0);
        }

        PlayerPrefs.SetInt("PlayerTutorialOver", flag ? 1 : 0);
    }

    /// <summary>
    /// 프롤로그 튜토리얼 마지막 스테이지
    /// </summary>
    public static bool IsTutorialOver()
    {
        int tutorialOver = 0;

        if (!PlayerPrefs.HasKey("PlayerTutorialOver"))
        {
            PlayerPrefs.SetInt("PlayerTutorialOver", 0);
        }

        // Only 1 counts as over. The key is seeded with 0, so a new player reads false.
        tutorialOver = PlayerPrefs.GetInt("PlayerTutorialOver");

        return tutorialOver == 1 ? true : false;
    }

    /// <summary>
    /// 총기상점에서 선택한 슬롯(Primary, Sub, throwing 선택결과 저장
    /// </summary>
    public static void SetPlayerSelectedWeaponSlot(int slot)
    {
        if (!PlayerPrefs.HasKey("PlayerSelectedWeaponSLot"))
        {
            PlayerPrefs.SetInt("PlayerSelectedWeaponSLot", 1);
        }

        PlayerPrefs.SetInt("PlayerSelectedWeaponSLot", slot);
    }

    /// <summary>
    /// 총기상점에서 선택한 슬롯(Primary, Sub, throwing 선택결과 저장
    /// </summary>
    public static int GetPlayerSelectedWeaponSlot()
    {
        if (!PlayerPrefs.HasKey("PlayerSelectedWeaponSLot"))
        {
            PlayerPrefs.SetInt("PlayerSelectedWeaponSLot", 1);
        }

        //(0:None 1:Rifle 2:Heavy 3:Machine)
        if (PlayerPrefs.GetInt("PlayerSelectedWeaponSLot") == 0)
        {
            // A stored 0 is rewritten to 1, so callers never get 0 back. Other values, negatives
            // included, pass through unchanged.
            PlayerPrefs.SetInt("PlayerSelectedWeaponSLot", 1);
        }

        return PlayerPrefs.GetInt("PlayerSelectedWeaponSLot");
    }

    /// <summary>
    /// 업그레이드한 무기 레벨을 저장한다.
    /// 업그레이드에서 레벨을 올렸을때 호출한다.
    /// </summary>
    public static void SetPlayerWeaponLevel(int weaponType, int weaponIndex, int weaponLevel)
    {
        //무기 저장 샘플어야. "1_1_upgrade_level"
        string pref = string.Format("{0}_{1}_upgrade_level", weaponType, weaponIndex);

        // Each type and index pair has its own entry. For example, type 2, index 3 uses
        // "2_3_upgrade_level".
        if (!PlayerPrefs.HasKey(pref))
        {
            PlayerPrefs.SetInt(pref, 0);
        }

        PlayerPrefs.SetInt(pref, weaponLevel);
    }

    /// <summary>
    /// 업그레이드한 무기 레벨을 불러온다.
    /// </summary>
    public static int GetPlayerWeaponLevel(int weaponType, int weaponIndex)
    {
        //무기 가져오기 샘플어야. "1_1_upgrade_level"
        string pref = string.Format("{0}_{1}_upgrade_level", weaponType, weaponIndex);

        if (!PlayerPrefs.HasKey(pref))
        {
            PlayerPrefs.SetInt(pref, 0);
        }

        // An upgrade level that was never saved reads as 0.
        return PlayerPrefs.GetInt(pref);
    }

    /// <summary>
    /// 각각의 무기 셋팅(new) 표시할지 말지
    /// </summary>
    public static void SetArmoryWeaponNewIcon(int weaponType, int weaponIndex, int weaponLevel)
    {
        //무기 여부 셋팅 확인 샘플어야. "1_1_new_icon"
        string pref = string.Format("{0}_{1}_new_icon", weaponType, weaponIndex);

        if (!PlayerPrefs.HasKey(pref))
        {
            PlayerPrefs.SetInt(pref, 0);
        }

        // The third argument is stored as this weapon's icon flag, under a key such as
        // "2_3_new_icon".
        PlayerPrefs.SetInt(pref, weaponLevel);
    }

    /// <summary>
    /// 각각의 무기 셋팅(new) 표시할지 말지
    /// </summary>
    public static int GetArmoryWeaponNewIcon(int weaponType, int weaponIndex)
    {
        //무기 여부 셋팅 확인 샘플어야. "1_1_new_icon"
        string pref = string.Format("{0}_{1}_new_icon", weaponType, weaponIndex);

        if (!PlayerPrefs.HasKey(pref))
        {
            PlayerPrefs.SetInt(pref, 0);
        }

        return PlayerPrefs.GetInt(pref);
    }

    /// <summary>
    /// 좌우 돌려서 선택(선택된) 라이플 인덱스 저장
    /// 값을 저장해놓고 무기 장착(적용) 버튼을 눌렀을 때만 Default로 설정됩니다.
    /// </summary> 
    public static void SetPlayerRifleIndex(int weaponIndex)
    {
        if (!PlayerPrefs.HasKey("PlayerRifleIndex"))
        {
            PlayerPrefs.SetInt("PlayerRifleIndex", 1);
        }

        PlayerPrefs.SetInt("PlayerRifleIndex", weaponIndex);
    }

    /// <summary>
    /// 좌우 돌려서 선택(선택된) 라이플 인덱스 불러오기
    /// </summary>
    public static int GetPlayerRifleIndex()
	{
        if (!PlayerPrefs.HasKey("PlayerRifleIndex"))
        {
            PlayerPrefs.SetInt("PlayerRifleIndex", 1);
        }

        // A stored index of 0 or less stays in storage but reads back as 1, so only positive
        // indexes reach the caller.
        if (PlayerPrefs.GetInt("PlayerRifleIndex") > 0)
        {
            return PlayerPrefs.GetInt("PlayerRifleIndex");
        }

        return 1;
    }

    /// <summary>
    /// 좌우 돌려서 선택(선택된) 캐논 인덱스 저장
    /// 값을 저장해놓고 무기 장착(적용) 버튼을 눌렀을 때만 Default로 설정됩니다.
    /// </summary>
    public static void SetPlayerHeavyIndex(int weaponIndex)
    {
        if (!PlayerPrefs.HasKey("PlayerHeavyIndex"))
        {
            PlayerPrefs.SetInt("PlayerHeavyIndex", 1);
        }

        PlayerPrefs.SetInt("PlayerHeavyIndex", weaponIndex);
    }

    /// <summary>
    /// 좌우 돌려서 선택(선택된) 캐논 인덱스 불러오기
    /// </summary>
    public static int GetPlayerHeavyIndex()
	{
        if (!PlayerPrefs.HasKey("PlayerHeavyIndex"))
        {
            PlayerPrefs.SetInt("PlayerHeavyIndex", 1);
        }

        // This uses the same rule as the rifle index: 0 or less reads as 1.
        if (PlayerPrefs.GetInt("PlayerHeavyIndex") > 0)
        {
            return PlayerPrefs.GetInt("PlayerHeavyIndex");
        }

        return 1;
    }

    /// <summary>
    /// 좌우 돌려서 선택(선택된) 머신건 인덱스 저장
    /// 값을 저장해놓고 무기 장착(적용) 버튼을 눌렀을 때만 Default로 설정됩니다.
    /// </summary>
    public static void SetPlayerMachineIndex(int weaponIndex)
    {
        if (!PlayerPrefs.HasKey("PlayerMachineIndex"))
        {
            PlayerPrefs.SetInt("PlayerMachineIndex", 1);
        }

        PlayerPrefs.SetInt("PlayerMachineIndex", weaponIndex);
    }

    /// <summary>
    /// 좌우 돌려서 선택(선택된) 머신건 인덱스 불러오기
    /// </summary>
    public static int GetPlayerMachineIndex()
	{
        if (!PlayerPrefs.HasKey("PlayerMachineIndex"))
        {
            PlayerPrefs.SetInt("PlayerMachineIndex", 1);
        }

        // This uses the same rule as the rifle index: 0 or less reads as 1.
        if (PlayerPrefs.GetInt("PlayerMachineIndex") > 0)
        {
            return PlayerPrefs.GetInt("PlayerMachineIndex");
        }

        return 1;
    }


    /// <summary>
    /// WeaponTYpe별 셋팅
    /// </summary>
    public static void SetPlayerWeaponIndex(int weaponType, int index)
    {
        //1_index, 2_index, 3_index  1 rifle, 2 heavy, 3 machine
        if (weaponType == Constants.WEAPON_TYPE_RIFLE)
        {
            // Types other than the three constants are ignored, and nothing is saved.
            SetPlayerRifleIndex(index);
        }
        else if (weaponType == Constants.WEAPON_TYPE_HEAVY)
        {
            SetPlayerHeavyIndex(index);
        }
        else if (weaponType == Constants.WEAPON_TYPE_MACHINE)
        {
            SetPlayerMachineIndex(index);
        }
    }

    /// <summary>
    /// WeaponTYpe별 셋팅
    /// </summary>
    public static int GetPlayerWeaponIndex(int weaponType)
	{
        //1_index, 2_index, 3_index  1 rifle, 2 heavy, 3 machine
        if (weaponType == Constants.WEAPON_TYPE_RIFLE)
        {
            return GetPlayerRifleIndex();
        }
        else if (weaponType == Constants.WEAPON_TYPE_HEAVY)
        {
            return GetPlayerHeavyIndex();
        }
        else if (weaponType == Constants.WEAPON_TYPE_MACHINE)
        {
            return GetPlayerMachineIndex();
        }

        // Unknown weapon types read as index 1, the same default each per-type getter gives.
        return 1;
    }

    /// <summary>
    /// 현재 클리어한 스테이지 번호 저장
    /// </summary>
    public static void SetPlayerCurrentClearStage(int stageLevel)
	{
        if (!PlayerPrefs.HasKey("PlayerCurrentClearStage"))
        {
            PlayerPrefs.SetInt("PlayerCurrentClearStage",1);
        }

        PlayerPrefs.SetInt("PlayerCurrentClearStage", stageLevel);
    }

    /// <summary>
    /// 현재 클리어한 스테이지 번호 불러오기
    /// </summary>
    public static int GetPlayerCurrentClearStage()
	{
        if (!PlayerPrefs.HasKey("PlayerCurrentClearStage"))
        {
            // Before any stage is saved, this reads 0, meaning no stage is cleared yet.
            PlayerPrefs.SetInt("PlayerCurrentClearStage", 0);
        }

        return PlayerPrefs.GetInt("PlayerCurrentClearStage");
    }

    /// <summary>
    /// 플레이어가 클리어한 튜토리얼의 최대값을 저장합니다.
    /// 이미 클리어했던 튜토리얼까지만 건너뛰기를 허용하기 위함입니다.
    /// </summary>
    public static void SetPlayerCurrentClearTutorial(int tutorialIndex)
    {
        if (!PlayerPrefs.HasKey("PlayerCurrentClearTutorial"))
        {
            // -1 marks that no tutorial is cleared yet, so index 0 is still saved on the first
            // call.
            PlayerPrefs.SetInt("PlayerCurrentClearTutorial", -1);
        }

        //저장할 튜토리얼의 인덱스가 저장된 인덱스보다 클 때만 저장하여 가장 진행된
        //인덱스를 유지합니다.
        if (tutorialIndex > PlayerPrefs.GetInt("PlayerCurrentClearTutorial"))
        {
            // The value only ever rises. With 4 saved, a call with 2 or 4 changes nothing, and a
            // call with 6 stores 6.
            PlayerPrefs.SetInt("PlayerCurrentClearTutorial", tutorialIndex);
        }

    }

    /// <summary>
    /// 저장된 가장 진행된 튜토리얼값을 불러옵니다.
    /// 튜토리얼 패스 버튼을 이용해서 튜토리얼을 건널 때 사용됩니다.
    /// </summary>

    public static int GetPlayerCurrentClearTutorial()
    {
        if (!PlayerPrefs.HasKey("PlayerCurrentClearTutorial"))
        {
            PlayerPrefs.SetInt("PlayerCurrentClearTutorial", -1);
        }

        // This reads -1 until some tutorial index has been saved.
        return PlayerPrefs.GetInt("PlayerCurrentClearTutorial");
    }


    /// <summary>
    /// 배경음악 소리 설정 저장
    /// </summary>
    public static void SetPlayerBGMSound(int soundState)
	{

        if (!PlayerPrefs.HasKey("PlayerBgmSound"))
        {
            PlayerPrefs.SetInt("PlayerBgmSound", 1);
        }

        PlayerPrefs.SetInt("PlayerBgmSound", soundState);
    }

    /// <summary>
    /// 배경음악 소리 설정 불러오기
    /// </summary>
    public static int GetPlayerBGMSound()
	{
        if (!PlayerPrefs.HasKey("PlayerBgmSound"))
        {
            PlayerPrefs.SetInt("PlayerBgmSound", 1);
        }

        // A sound setting that was never saved reads as 1.
        return PlayerPrefs.GetInt("PlayerBgmSound");
    }
    /// <summary>
    /// 이펙트 소리 설정 저장
    /// </summary>
    public static void SetPlayerEffectSound(int effectState)
	{
        if (!PlayerPrefs.HasKey("PlayerEffectSound"))
        {
            PlayerPrefs.SetInt("PlayerEffectSound", 1);
        }

        PlayerPrefs.SetInt("PlayerEffectSound", effectState);
    }

    /// <summary>
    /// 이펙트 소리 설정 불러오기
    /// </summary>
    public static int GetPlayerEffectSound()
	{
        if (!PlayerPrefs.HasKey("PlayerEffectSound"))
        {
            PlayerPrefs.SetInt("PlayerEffectSound", 1);
        }

        // An effect setting that was never saved reads as 1.
        return PlayerPrefs.GetInt("PlayerEffectSound");
    }

    /// <summary>
    /// 다시 광고보기가 가능한 시간을 저장합니다.
    /// </summary>
    public static void SetNextRewardedTime(int time)
	{
        if (!PlayerPrefs.HasKey("PlayerNextRwardedVideoTime"))
        {
            PlayerPrefs.SetInt("PlayerNextRwardedVideoTime", 0);
        }

        PlayerPrefs.SetInt("PlayerNextRwardedVideoTime", time);
    }

    /// <summary>
    /// 다시 광고보기가 가능한 시간을 불러옵니다.
    /// </summary>
    public static int GetNextRewardedTime()
	{
        if (!PlayerPrefs.HasKey("PlayerNextRwardedVideoTime"))
        {
            PlayerPrefs.SetInt("PlayerNextRwardedVideoTime", 0);
        }

        // A time that was never set reads as 0. The caller decides what the int counts.
        return PlayerPrefs.GetInt("PlayerNextRwardedVideoTime");
    }

    /// <summary>
    /// 플레이어 언어 저장
    /// </summary>
    public static void SetPlayerLanguage(int language)
    {
        if (!PlayerPrefs.HasKey("PlayerLanguage"))
        {
            PlayerPrefs.SetInt("PlayerLanguage", 1);
        }

        PlayerPrefs.SetInt("PlayerLanguage", language);
    }

    /// <summary>
    /// 플레이어 언어 불러오기
    /// </summary>
    public static int GetPlayerLanguage()
    {
        if (!PlayerPrefs.HasKey("PlayerLanguage"))
        {
            PlayerPrefs.SetInt("PlayerLanguage", 1);
        }

        // A language that was never set reads as 1.
        return PlayerPrefs.GetInt("PlayerLanguage");
    }

    /// <summary>
    /// 이미 본 엔딩 스테이지 번호 불러오기
    /// </summary>
    public static int GetAlreadySeenEndingStageNumber()
    {
        if (!PlayerPrefs.HasKey("PlayerAlreadySeenEnding"))
        {
            PlayerPrefs.SetInt("PlayerAlreadySeenEnding", 1);
        }

        // The first read creates the entry with 1, so with no ending seen this returns 1, not 0.
        return PlayerPrefs.GetInt("PlayerAlreadySeenEnding");
    }

    /// <summary>
    /// 이미 본 엔딩 스테이지 번호 저장
    /// </summary>
    /// <param name="endingNumber"></param>
    public static void SetAlreadySeenEndingStageNumber(int endingNumber)
    {
        if (!PlayerPrefs.HasKey("PlayerAlreadySeenEnding"))
        {
            PlayerPrefs.SetInt("PlayerAlreadySeenEnding", 1);
        }

        PlayerPrefs.SetInt("PlayerAlreadySeenEnding", endingNumber);
    }

    /// <summary>
    /// 서비스 약관 체크
    /// </summary>
    public static void SetTermsOfServiceAgree(int state)
    {
        if (!PlayerPrefs.HasKey("PlayerTermsOfService"))
        {
            PlayerPrefs.SetInt("PlayerTermsOfService", 0);
        }

        PlayerPrefs.SetInt("PlayerTermsOfService", state);
    }

    /// <summary>
    /// 서비스 약관 체크
    /// </summary>
    public static int GetTermsOfServiceAgree()
    {
        if (!PlayerPrefs.HasKey("PlayerTermsOfService"))
        {
            PlayerPrefs.SetInt("PlayerTermsOfService", 0);
        }

        // This reads 0 until a state is saved, so a new install starts with no agreement recorded.
        return PlayerPrefs.GetInt("PlayerTermsOfService");
    }
	    /// <summary>
    /// 유저가 죽인 좀비의 수
    /// </summary>
    public static void SetKillZombieCount(int count)
	{
        if (!PlayerPrefs.HasKey("PlayerKillZombieCount"))
        {
            PlayerPrefs.SetInt("PlayerKillZombieCount", 0);
        }

        PlayerPrefs.SetInt("PlayerKillZombieCount", count);
    }

    /// <summary>
    /// 유저가 죽인 좀비의 수
    /// </summary>
    public static int GetKillZombieCount()
	{
        if (!PlayerPrefs.HasKey("PlayerKillZombieCount"))
        {
            PlayerPrefs.SetInt("PlayerKillZombieCount", 0);
        }

        return PlayerPrefs.GetInt("PlayerKillZombieCount");
    }
    
    /// <summary>
    /// 최대 연승 수
    /// </summary>
    public static void SetContinuMaxWinCount(int count)
	{
        if (!PlayerPrefs.HasKey("PlayerContinuWinMaxCount"))
        {
            PlayerPrefs.SetInt("PlayerContinuWinMaxCount", 0);
        }

        PlayerPrefs.SetInt("PlayerContinuWinMaxCount", count);
    }

    /// <summary>
    /// 최대 연승 수
    /// </summary>
    public static int GetContinuMaxWinCount()
	{
        if (!PlayerPrefs.HasKey("PlayerContinuWinMaxCount"))
        {
            PlayerPrefs.SetInt("PlayerContinuWinMaxCount", 0);
        }

        return PlayerPrefs.GetInt("PlayerContinuWinMaxCount");
    }


    /// <summary>
    /// 현재 연승 수
    /// </summary>
    public static void SetContinuCurrentWinCount(int count)
	{
        if (!PlayerPrefs.HasKey("PlayerContinuWinCount"))
        {
            PlayerPrefs.SetInt("PlayerContinuWinCount", 0);
        }

        PlayerPrefs.SetInt("PlayerContinuWinCount", count);
    }

    /// <summary>
    /// 현재 연승 수
    /// </summary>
    public static int GetContinuCurrentWinCount()
	{
        if (!PlayerPrefs.HasKey("PlayerContinuWinCount"))
        {
            PlayerPrefs.SetInt("PlayerContinuWinCount", 0);
        }

        return PlayerPrefs.GetInt("PlayerContinuWinCount");
    }

    /// <summary>
    /// 퍼펙트 클리어 횟수
    /// </summary>
    public static void SetPerfectClearCount(int count)
	{
        if (!PlayerPrefs.HasKey("PlayerPerfectClearCount"))
        {
            PlayerPrefs.SetInt("PlayerPerfectClearCount", 0);
        }

        PlayerPrefs.SetInt("PlayerPerfectClearCount", count);
    }

    /// <summary>
    /// 퍼펙트 클리어 횟수
    /// </summary>
    public static int GetPerfectClearCount()
	{
        if (!PlayerPrefs.HasKey("PlayerPerfectClearCount"))
        {
            PlayerPrefs.SetInt("PlayerPerfectClearCount", 0);
        }

        return PlayerPrefs.GetInt("PlayerPerfectClearCount");
    }

    /// <summary>
    /// 무기 업그레이드 횟수
    /// </summary>
    public static void SetWeaponUpgradeCount(int count)
	{
        if (!PlayerPrefs.HasKey("PlayerWeaponUpgradeCount"))
        {
            PlayerPrefs.SetInt("PlayerWeaponUpgradeCount", 0);
        }

        PlayerPrefs.SetInt("PlayerWeaponUpgradeCount", count);
    }

    /// <summary>
    /// 무기 업그레이드 횟수
    /// </summary>
    public static int GetWeaponUpgradeCount()
	{
        if (!PlayerPrefs.HasKey("PlayerWeaponUpgradeCount"))
        {
            PlayerPrefs.SetInt("PlayerWeaponUpgradeCount", 0);
        }

        return PlayerPrefs.GetInt("PlayerWeaponUpgradeCount");
    }


    /// <summary>
    /// 플레이어 획득 Flame 갯수
    /// </summary>
    public static void SetFlameCount(int count)
    {
        if (!PlayerPrefs.HasKey("PlayerFlameCount"))
        {
            PlayerPrefs.SetInt("PlayerFlameCount", 0);
        }

        PlayerPrefs.SetInt("PlayerFlameCount", count);
    }

    /// <summary>
    /// 플레이어 획득 Flame 갯수
    /// </summary>
    public static int GetFlameCount()
    {
        if (!PlayerPrefs.HasKey("PlayerFlameCount"))
        {
            PlayerPrefs.SetInt("PlayerFlameCount", 0);
        }

        return PlayerPrefs.GetInt("PlayerFlameCount");
    }

    /// <summary>
    /// 클레이모어 총 생성횟수
    /// </summary>
    public static void SetClaymoreCount(int count)
	{
        if (!PlayerPrefs.HasKey("PlayerClaymoreCount"))
        {
            PlayerPrefs.SetInt("PlayerClaymoreCount", 0);
        }

        PlayerPrefs.SetInt("PlayerClaymoreCount", count);
    }

    /// <summary>
    /// 클레이모어 총 생성횟수
    /// </summary>
    public static int GetClaymoreCount()
	{
        if (!PlayerPrefs.HasKey("PlayerClaymoreCount"))
        {
            PlayerPrefs.SetInt("PlayerClaymoreCount", 0);
        }

        return PlayerPrefs.GetInt("PlayerClaymoreCount");
    }

    /// <summary>
    /// 최초의 보급소 진입 여부
    /// </summary>
    public static void SetFirstArmory(int value)
    {
        if (!PlayerPrefs.HasKey("PlayerArmoryFirstOpen"))
        {
            PlayerPrefs.SetInt("PlayerArmoryFirstOpen", 0);
        }

        PlayerPrefs.SetInt("PlayerArmoryFirstOpen", value);
    }

    /// <summary>
    /// 최초의 보급소 진입 여부
    /// </summary>
    public static int GetFirstArmory()
    {
        if (!PlayerPrefs.HasKey("PlayerArmoryFirstOpen"))
        {
            PlayerPrefs.SetInt("PlayerArmoryFirstOpen", 0);
        }

        return PlayerPrefs.GetInt("PlayerArmoryFirstOpen");
    }

    /// <summary>
    /// 소셜계졍 저장
    /// </summary>
    public static void SetBuiltInSocialUserId(string v)
    {
        if (!PlayerPrefs.HasKey("PlayerSocialUserId"))
        {
            PlayerPrefs.SetString("PlayerSocialUserId", "");
        }

        PlayerPrefs.SetString("PlayerSocialUserId", v);
    }

    /// <summary>
    /// 소셜계정 불러오기
    /// </summary>
    public static string GetBuiltInSocialUserId()
    {
        if (!PlayerPrefs.HasKey("PlayerSocialUserId"))
        {
            PlayerPrefs.SetString("PlayerSocialUserId", "");
        }

        // This returns the empty string when no id has been saved.
        return PlayerPrefs.GetString("PlayerSocialUserId");
    }

    /// <summary>
    /// 소셜이메일 저장
    /// </summary>
    public static void SetBuiltInSocialUserEmail(string v)
    {
        if (!PlayerPrefs.HasKey("PlayerSocialUserEmail"))
        {
            PlayerPrefs.SetString("PlayerSocialUserEmail", "");
        }

        PlayerPrefs.SetString("PlayerSocialUserEmail", v);
    }

    /// <summary>
    /// 소셜이메일 불러오기
    /// </summary>
    public static string GetBuiltInSocialUserEmail()
    {
        if (!PlayerPrefs.HasKey("PlayerSocialUserEmail"))
        {
            PlayerPrefs.SetString("PlayerSocialUserEmail", "");
        }

        return PlayerPrefs.GetString("PlayerSocialUserEmail");
    }

    /// <summary>
    /// Receipt 저장
    /// </summary>
    public static void SetReceipt(string v)
    {
        if (!PlayerPrefs.HasKey("PlayerReceipt"))
        {
            PlayerPrefs.SetString("PlayerReceipt", "");
        }

        PlayerPrefs.SetString("PlayerReceipt", v);
    }

    /// <summary>
    /// Receipt 불러오기
    /// </summary>
    public static string GetReceipt()
    {
        if (!PlayerPrefs.HasKey("PlayerReceipt"))
        {
            PlayerPrefs.SetString("PlayerReceipt", "");
        }

        // This returns the empty string when no receipt has been stored.
        return PlayerPrefs.GetString("PlayerReceipt");
    }

    /// <summary>
    /// 유저 보상 받기 인덱스 저장
    /// </summary>
    public static void SetReceiptIndex(int v)
    {
        if (!PlayerPrefs.HasKey("PlayerReceiptIndex"))
        {
            PlayerPrefs.SetInt("PlayerReceiptIndex", 0);
        }

        PlayerPrefs.SetInt("PlayerReceiptIndex", v);
    }

    /// <summary>
    /// 유저 보상 받기 인덱스 불러오기
    /// </summary>
    public static int GetReceiptIndex()
    {
        if (!PlayerPrefs.HasKey("PlayerReceiptIndex"))
        {
            PlayerPrefs.SetInt("PlayerReceiptIndex", 0);
        }

        return PlayerPrefs.GetInt("PlayerReceiptIndex");
    }
    #endregion

}
