/// <summary>
/// A value type, so assigning or passing it copies every field and changing a copy leaves the
/// original untouched; it holds a weapon's ids, combat numbers, upgrade limit and gem unlock level
/// and cost.
/// </summary>
public struct WeaponProperties
{
    public int m_weaponType;
    public int m_index;
    public int m_imageIndex;
    public int m_soundIndex;
    public int m_shootType;
    public int m_ammoType;
    public int m_bounceCount;
    public int m_ammoSplitCount;
    public int m_setIndex;
    public int m_buffIndex;
    public float m_buffPercent;
    public string m_weaponName;
    public int m_grade;
    public float m_damage;
    public float m_interval;
    public float m_ammoCount;
    public float m_ammoSize;
    public float m_reloadTime;
    public int m_unlockLevel;
    public float m_increaseDamage;
    public int m_maxUpgrade;
    public int m_speed;
    public int m_gemsUnlockLevel;
    public long m_gemsUnlockCost;
}
