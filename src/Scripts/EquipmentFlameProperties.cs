/// <summary>
/// Plain holder for one level of flame figures, with no logic of its own.
/// </summary>
public class EquipmentFlameProperties
{
    public int m_level;
    public float m_damage;
    public int m_damageCount;
    public float m_tickInterval;
    public float m_reloadTime;
}
