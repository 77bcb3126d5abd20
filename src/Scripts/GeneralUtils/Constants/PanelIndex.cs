/// <summary>
/// Integer identifiers for panels, numbered consecutively from NONE (0) to VERSIONINFOFORCED (10),
/// held as constants on an abstract class.
/// </summary>
public abstract class PanelIndex
{
    public const int NONE = 0;
	public const int ARMORY = 1;
    public const int ARMORYTIP = 2;
    public const int SHOP = 3;
    public const int SETTING = 4;
    public const int CLEAR = 5;
    public const int LOSE = 6;
	public const int LEVELUP = 7;
	public const int PAUSE = 8;
    public const int VERSIONINFO = 9;
    public const int VERSIONINFOFORCED  = 10;
}
