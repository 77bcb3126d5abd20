/*
 * Holds the game's fixed numbers in one place: HTTP result codes, screen and board sizes,
 * language-table indices, buff, weapon and slot codes, zombie component and spawn codes, tutorial
 * steps and ad placement ids. Nearly all are int consts grouped under comment headers. A few are
 * floats, and the resolution vector is static readonly because a Vector2 can't be const. Most code
 * sets start at 1 within their group, while slots, tutorial missions and ad positions start at 0.
 * Several groups reuse the same numbers, so a value only has meaning together with its group, and
 * language indices are split into thousand-wide bands by topic.
 */
using UnityEngine;

/// <summary>
/// Marked abstract so it is never instantiated, and every member is read through the class name.
/// Const values are copied into each use at compile time, so an edit reaches the code that uses it
/// only once that code is rebuilt.
/// </summary>
public abstract class Constants 
{
    //for LobbyBulk__________________________________________
    public static readonly Vector2 APPLICATION_RESOLUTION_SIZE = new Vector2(720.0f, 1280.0f);

    /// <summary>
    /// These two codes sit well outside the 200/300/400 server codes below, so a local timeout or
    /// failed connection never matches a server reply code.
    /// </summary>
    public const int HTTP_MAIN_CODE_TIMEOUT = 9998;
    public const int HTTP_CONNECT_FAIL = 9999;

    public const int HTTP_MAIN_CODE_SUCCESS = 200;
    public const int HTTP_MAIN_CODE_RETRY = 300;
    public const int HTTP_MAIN_CODE_ERROR = 400;

    //For MainScene Bulk
    public const int MAX_STAGE = 1000;
    public const int MAX_LEVEL = 35;
    
    //for LanguageBulk__________________________________________
    public const int LANGUAGE_REGION_KR = 1;
    /// <summary>
    /// Region codes start at 1, so 0 matches none of them.
    /// </summary>
    public const int LANGUAGE_REGION_EN = 2;
    public const int LANGUAGE_REGION_JP = 3;
	//Bottom-----------------------------
	//LanguageTable에서 값을 찾는 다기 보다는, Panel Setting에서 사용하며 바뀔일이 없으므로 상수사용
	public const int LANGUAGE_INDEX_SETTING_BOTTOM = 2000;
	/// <summary>
	/// Setting-panel indices run from 2000 through 2013 with no gaps, so the next free value in
	/// this band is 2014.
	/// </summary>
	public const int LANGUAGE_INDEX_SETTING_BACKUP = 2001;
	public const int LANGUAGE_INDEX_SETTING_LOAD = 2002;
    public const int LANGUAGE_INDEX_AD_RELOAD = 2003;
    public const int LANGUAGE_INDEX_SETTING_BACKUP_INFO = 2004;
    public const int LANGUAGE_INDEX_SHOP_NOTE_INFO = 2005;
    public const int LANGUAGE_INDEX_DONE_SAVE_DATA = 2006;
    public const int LANGUAGE_INDEX_FAIL_SAVE_DATA = 2007;
    public const int LANGUAGE_INDEX_DONE_LOAD_DATA = 2008;
    public const int LANGUAGE_INDEX_FAIL_LOAD_DATA = 2009;
    public const int LANGUAGE_INDEX_SIGN_OUT = 2010;
    public const int LANGUAGE_INDEX_CAN_NOT_LOAD = 2011;
    public const int LANGUAGE_INDEX_CAN_NOT_LOAD_EMAIL = 2012;
    public const int LANGUAGE_INDEX_RESTORE = 2013;

    //Toot_tip 등 정보 표시--------------
    public const int LANGUAGE_INDEX_TIP_DAMAGE_TITLE = 3000;
	/// <summary>
	/// Tooltip titles take 3000–3003 and their bodies 3004–3007, so each body is its title plus 4
	/// (damage 3000 → 3004, buff 3003 → 3007) rather than the next number; declaration order here
	/// does not follow value order.
	/// </summary>
	public const int LANGUAGE_INDEX_TIP_DAMAGE = 3004;
	
    public const int LANGUAGE_INDEX_TIP_AMMO_TITLE= 3001;
	public const int LANGUAGE_INDEX_TIP_AMMO = 3005;
	
    public const int LANGUAGE_INDEX_TIP_RELOAD_TITLE= 3002;
	public const int LANGUAGE_INDEX_TIP_RELOAD = 3006;
	
    public const int LANGUAGE_INDEX_TIP_BUFF_TITLE = 3003;
	public const int LANGUAGE_INDEX_TIP_BUFF = 3007;

    /// <summary>
    /// The heavy-weapon tip follows the buff body with one title at 3008 and five numbered lines at
    /// 3009–3013.
    /// </summary>
    public const int LANGUAGE_INDEX_TIP_HEAVYWEAPON_TITLE = 3008;
    public const int LANGUAGE_INDEX_TIP_HEAVYWEAPON_01 = 3009;
    public const int LANGUAGE_INDEX_TIP_HEAVYWEAPON_02 = 3010;
    public const int LANGUAGE_INDEX_TIP_HEAVYWEAPON_03 = 3011;
    public const int LANGUAGE_INDEX_TIP_HEAVYWEAPON_04 = 3012;
    public const int LANGUAGE_INDEX_TIP_HEAVYWEAPON_05 = 3013;

    //Clear------------------------------
    public const int LANGUAGE_INDEX_ACQUIRED_CURRENCY = 4000;

	//ETC Contents------------------------
	public const int LANGUAGE_INDEX_NEW_VERSION = 5000;
	/// <summary>
	/// Miscellaneous messages count up from 5000 through 5020 without gaps; the blank lines only
	/// group them.
	/// </summary>
	public const int LANGUAGE_INDEX_REVIEW = 5001;
	public const int LANGUAGE_INDEX_NOT_ENOUGH_CURRENCY = 5002;
    public const int LANGUAGE_INDEX_NOT_ENOUGH_GEMS = 5003;
    public const int LANGUAGE_INDEX_GEMS_WEAPON_BUY = 5004;
    public const int LANGUAGE_INDEX_GEMS_WEAPON_UPGRADE = 5005;
    public const int LANGUAGE_INDEX_AD_GEMS = 5006;
    public const int LANGUAGE_INDEX_AD_CURRENCY = 5007;
    public const int LANGUAGE_INDEX_AD_REWARD = 5008;
    public const int LANGUAGE_INDEX_AD_RESULT_GEMS = 5009;
    public const int LANGUAGE_INDEX_AD_RESULT_CURRENCY = 5010;

    public const int LANGUAGE_INDEX_DONE_BACK_UP = 5011;
    public const int LANGUAGE_INDEX_GEMS_CURRENCY_BUY = 5012;
    public const int LANGUAGE_INDEX_NOT_CONNECT_INTERNET = 5013;
    public const int LANGUAGE_INDEX_APPLICATION_QUIT = 5014;

    public const int LANGUAGE_INDEX_GEMS_LOCK_WEAPON_BUY = 5015;
    public const int LANGUAGE_INDEX_STORE = 5016;

    public const int LANGUAGE_INDEX_PURCHASER_ERROR = 5017;
    public const int LANGUAGE_INDEX_RETRY_AFTER = 5018;
    public const int LANGUAGE_INDEX_NO_PURCHASER_HISTORY = 5019;
    public const int LANGUAGE_INDEX_RETRY_PURCHASER = 5020;

    //LEVELUP__________________________________
    public const int LANGUAGE_INDEX_LEVELUP_OPEN_WEAPON = 7000;
    
    //Ending - Script__________________________
    public const int LANGUAGE_INDEX_WHAT_THE_HELL = 10003;
    /// <summary>
    /// Ending lines go up by one each, from 10003 to 10018.
    /// </summary>
    public const int LANGUAGE_INDEX_DEFENSE_WALL = 10004;
    public const int LANGUAGE_INDEX_TOUCH_THE_SCREEN = 10005;
    public const int LANGUAGE_INDEX_USE_WALL_SPECIFIC = 10006;
    public const int LANGUAGE_INDEX_I_WILL_SHOW_YOU = 10007;
    public const int LANGUAGE_INDEX_LETS_DO_IT = 10008;
    public const int LANGUAGE_INDEX_SHOOT_AND_RELOAD = 10009;
    public const int LANGUAGE_INDEX_LETS_USE_HEAVY = 10010;
    public const int LANGUAGE_INDEX_VERY_MANY_WEAPON_IN_ARMORY = 10011;
    public const int LANGUAGE_INDEX_THAT_POLICE_OFFICERS = 10012;
    public const int LANGUAGE_INDEX_LETS_USE_MACHINE_GUN = 10013;
    public const int LANGUAGE_INDEX_GOOD_MACHINE_GUN = 10014;
    public const int LANGUAGE_INDEX_LETS_USE_CLAYMORE = 10015;
    public const int LANGUAGE_INDEX_AWESOME = 10016;
    public const int LANGUAGE_INDEX_LETS_USE_FIRETHROWER = 10017;
    public const int LANGUAGE_INDEX_THATS_ENOUGH = 10018;
    /// <summary>
    /// Kept apart at 10999, away from the sequential ending lines, and still below the tutorial
    /// script index of 20000.
    /// </summary>
    public const int LANGUAGE_ENDING_SCRIPT = 10999;
    
    //Tutorial - Script_________________________
    public const int LANGUAGE_GUIDE_SCRIPT = 20000;
    
    //For ShopBulk_____________________________________________
    public const int VISIBLE_SCROLL_ITEM_MAX = 5;

    //for PlayerManager__________________________________________
    public const int BUFF_DAMAGE = 1;
	/// <summary>
	/// Buff codes run 1 to 5, so 0 is none of them.
	/// </summary>
	public const int BUFF_RELOAD = 2;
	public const int BUFF_GOLD = 3;
    public const int BUFF_HP = 4;
    public const int BUFF_AMMOCOUNT = 5;

    //for CharacterController_______________________________________
    public const int WEAPON_MAX_COUNT = 3;
    /// <summary>
    /// Weapon types count from 1, while the slot numbers further down count from 0 (rifle is type 1
    /// but slot 0), so the two sets can't be swapped for each other. WEAPON_MAX_COUNT equals the
    /// three types listed.
    /// </summary>
    public const int WEAPON_TYPE_RIFLE = 1;
    public const int WEAPON_TYPE_HEAVY = 2;
    public const int WEAPON_TYPE_MACHINE = 3;

    //for CharacterControllerRenderer___________________________________
    public const int WEAPON_IMAGE_DOWN = 3;
    public const int WEAPON_IMAGE_UP = 5;

    //for BoardBulk__________________________________________
    public const int SCREEN_RESOLUTION_WIDTH = 720;
    public const int SCREEN_RESOLUTION_HEIGHT = 1280;
    public const int BOARD_LINE_COLUMN_COUNT = 15;
    public const int BOARD_LINE_ROW_COUNT = 24;

    //for ZombieBulk_____________________________
    public const int ZOMBIE_SPRITES_COUNT = 8;
    public const int ZOMBIE_STATUS_TRANSFORM_COUNT = 4;
    
	//for WeaponBulk
	public const float DEFAULT_WEAPON_SWIPE_ANGLE = 15f;
	public const float RADIAL_WEAPON_SWIPE_ANGLE = 15f;

    public const float SPLIT_UP_MAX_ANGLE = 30f;
	//for WeaponBulk MAGIC_NUMBER__________________________________________

    public const int ZOMBIE_COMPONENT_MOVE_BASIC = 1; //direction: UP/DOWN
    public const int ZOMBIE_COMPONENT_MOVE_SIDEWAY = 2; //direction: Left/Right
	
    public const int ZOMBIE_COMPONENT_SIZE_ONE = 1;      
    public const int ZOMBIE_COMPONENT_SIZE_TWO = 2;      
    public const int ZOMBIE_COMPONENT_SIZE_THREE = 3;      

	public const int ZOMBIE_COMPONENT_HEALTH_BASIC = 1;

    public const int ZOMBIE_COMPONENT_LOOK_BASIC = 1;  
    public const int ZOMBIE_COMPONENT_LOOK_TRANSFORM = 2;
	
	public const int ZOMBIE_COMPONENT_PARAMETERS_MIN_COUNT = 2;
	public const int ZOMBIE_APPEAR_METHOD_ROUNDROBIN = 1;      
    public const int ZOMBIE_APPEAR_METHOD_RANDOM = 2;

    /// <summary>
    /// Boss appearance methods run 1 to 4 and overlap the regular appear methods just above, which
    /// use 1 and 2.
    /// </summary>
    public const int ZOMBIE_BOSS_APPEAR_METHOD_FIXED   = 1;
    public const int ZOMBIE_BOSS_APPEAR_METHOD_SIDEWAY  = 2;
    public const int ZOMBIE_BOSS_APPEAR_METHOD_TWIN    = 3;
    public const int ZOMBIE_BOSS_APPEAR_METHOD_2LAYER    = 4;

    public const int ZOMBIE_COMPONENT_SPECIFICITY_SHIELD = 1;
	public const int ZOMBIE_COMPONENT_SPECIFICITY_SPLITTWEEN = 2;  
    public const int ZOMBIE_COMPONENT_SPECIFICITY_SLIME = 3;
    public const int ZOMBIE_COMPONENT_SPECIFICITY_FREEZE = 4;

	public const int ZOMBIE_COMPONENT_DIE_NORMAL = 1;      
    public const int ZOMBIE_COMPONENT_DIE_BOMB = 2;      
    public const int ZOMBIE_COMPONENT_DIE_GIFT = 3;

    public const int COUNT_SUCCESSIVE_CLEAR_GIFT_ZOMBIE = 3;
	public const int COUNT_MAKE_WAVES_BOMB_ZOMBIE = 3;      
    public const float ZOMBIE_MAKING_DEFAULT_WAIT_TIME = 4f;
 
	//Tutorial Manager---------------------------------------------

	public const int TUTORIAL_FLOW_TYPE_MESSAGE = 1;            		
	public const int TUTORIAL_FLOW_TYPE_HOWTOPLAY = 2;            	
	public const int TUTORIAL_FLOW_TYPE_BUTTON = 3;            		
	public const int TUTORIAL_FLOW_TYPE_WAIT = 4;  
    public const int TUTORIAL_FLOW_TYPE_EVENT = 5;                                                                     
    public const int TUTORIAL_FLOW_TYPE_NPC = 6;

    //Tutorial Mission -------------------------------------------
    public const int TUTORIAL_MISSION_DEFAULT = -1;
    public const int TUTORIAL_MISSION_START = 0;
    public const int TUTORIAL_MISSION_FIRST = 1;
    public const int TUTORIAL_MISSION_SECOND = 2;
    public const int TUTORIAL_MISSION_THIRD = 3;
    public const int TUTORIAL_MISSION_FOURTH = 4;
    public const int TUTORIAL_MISSION_LAST = 5;

    //Slot Number, matching with CardManager indexOfSlot ---------
    public const int SLOT_TYPE_RIFLE = 0;
    public const int SLOT_TYPE_HEAVY = 1;
    public const int SLOT_TYPE_MACHINE = 2;
    public const int SLOT_TYPE_CLAYMORE = 3;
    public const int SLOT_TYPE_FLAME = 4;
    //Users Data Index--- ------------------
    public const int DATA_TYPE_ERROR = -1;
   
    //Zombie Number List Index(Bulk.Zombie)------------------ 
    public const int ZOMBIE_SPECIAL_INDEX_BOMB = 9;
    public const int ZOMBIE_SPECIAL_INDEX_GIFT = 10;

    public const int SHOP_REWARDED_VIDEO_COOLTIME = 300;

    //Zombie Move Animation Type(Bulk.Animation)--------------
    public const int ZOMBIE_MOVE_ANIMATION_STATE_LEFT = 1;
    /// <summary>
    /// Left and right have opposite signs, so negating one gives the other.
    /// </summary>
    public const int ZOMBIE_MOVE_ANIMATION_STATE_RIGHT = -1;

    //Ad Position type--------------
    public const int ADS_INTERSTITIAL_START_UP = 0;
    /// <summary>
    /// Interstitial placements use 0–4.
    /// </summary>
    public const int ADS_INTERSTITIAL_FAIL_RETRY = 1;
    public const int ADS_INTERSTITIAL_FAIL_HOME = 2;
    public const int ADS_INTERSTITIAL_PAUSE_HOME = 3;
    public const int ADS_INTERSTITIAL_PAUSE_RETRY = 4;

    /// <summary>
    /// Rewarded placements restart at 0, so the same number names a different placement depending
    /// on which ad kind it is used with.
    /// </summary>
    public const int ADS_REWARDED_START_UP = 0;
    public const int ADS_REWARDED_SHOP_GEMS_FREE = 1;
    public const int ADS_REWARDED_CLEAR_X2_BONUS = 2;
}
