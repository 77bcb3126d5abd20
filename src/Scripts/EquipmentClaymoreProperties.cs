/// <summary>
/// Holds level and ammo count as int and the other stats as float.
/// </summary>
public class EquipmentClaymoreProperties
{
    public int m_level;
    public float m_damage;
    public int m_ammoCount;
    public float m_ammoSize;
    public float m_speed;
    public float m_angle;
    public float m_reloadTime;
}
