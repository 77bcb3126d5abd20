/// <summary>
/// Names thirteen sorting layers twice, once as strings and once as int IDs, pairing each string
/// constant with an _ID constant of the same stem. Nothing here ties an ID to its string, so
/// renaming or adding a layer means updating both by hand. DEFAULT_ID is 0, and the other IDs
/// follow no numeric order, so layer order cannot be read from them. Marked abstract so it is never
/// instantiated.
/// </summary>
public abstract class LayerOrders
{
    public const string DEFAULT                 = "Default";
    public const string BACKGROUND_BOTTOM       = "Background Bottom";
    public const string BACKGROUND_MIDDLE       = "Background Middle";
    public const string ENEMY_BOTTOM            = "Enemy Bottom";
    public const string ENEMY                   = "Enemy";
    public const string ENEMY_TOP               = "Enemy Top";
    public const string BACKGROUND_TOP          = "Background Top";
    public const string PLAYER_BOTTOM           = "Player Bottom";
    public const string PLAYER                  = "Player";
    public const string PLAYER_TOP              = "Player Top";
    public const string SCREEN                  = "Screen";
    public const string UI                      = "UI";
    public const string UI_TOP                  = "UI Top";

    public const int DEFAULT_ID = 0;
    public const int BACKGROUND_BOTTOM_ID = -1896738343;
    public const int BACKGROUND_MIDDLE_ID = 316328733;
    public const int ENEMY_BOTTOM_ID = 1002428247;
    public const int ENEMY_ID = -706849783;
    public const int ENEMY_TOP_ID = 749951423;
    public const int BACKGROUND_TOP_ID = 375464329;
    public const int PLAYER_BOTTOM_ID = 1223255355;
    public const int PLAYER_ID = -335918409;
    public const int PLAYER_TOP_ID = -91490045;
    public const int SCREEN_ID = -1212057421;
    public const int UI_ID = 693101119;
    public const int UI_TOP_ID = -1041275321;
}
