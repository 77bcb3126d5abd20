/// <summary>
/// Weapon type and index with an array of Eppy.Tuple int-long pairs.
/// </summary>
public class WeaponUpgradeProperties
{
    public int m_weaponType;
    public int m_index;
    public Eppy.Tuple<int, long>[] m_levelInfo;
}
