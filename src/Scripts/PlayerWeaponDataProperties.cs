/// <summary>
/// Links a weapon type and index to an image index, with an m_weaponAbove flag.
/// </summary>
public class PlayerWeaponDataProperties
{
    public int m_weaponType;
    public int m_index;
    public int m_imageIndex;
    public bool m_weaponAbove;
}
