/// <summary>
/// Weapon kinds whose values mirror the three Constants weapon numbers, so casts keep meaning.
/// </summary>
public enum EWeaponType
{
    m_rifle = Constants.WEAPON_TYPE_RIFLE,
    m_heavy = Constants.WEAPON_TYPE_HEAVY,
    m_machine = Constants.WEAPON_TYPE_MACHINE
}
