/// <summary>
/// The Constants weapon numbers again, kept const so they still work as switch case labels.
/// </summary>
public static class CommonData
{
    public const int WEAPON_TYPE_RIFLE = Constants.WEAPON_TYPE_RIFLE;
    public const int WEAPON_TYPE_HEAVY = Constants.WEAPON_TYPE_HEAVY;
    public const int WEAPON_TYPE_MACHINE = Constants.WEAPON_TYPE_MACHINE;
    public const int WEAPON_COUNT = Constants.WEAPON_MAX_COUNT;
}
