/// <summary>
/// Per-level row: max HP, required experience, and a gem amount held as long.
/// </summary>
public class LevelUpProperties
{
    public int m_level;
    public float m_maxHp;
    public int m_reqExp;
    public long m_gems;
}
