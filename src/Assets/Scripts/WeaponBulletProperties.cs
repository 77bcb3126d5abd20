/// <summary>
/// Pairs an ammo type with an image index.
/// </summary>
public class WeaponBulletProperties
{
    public int m_ammoType;
    public int m_imageIndex;
}
