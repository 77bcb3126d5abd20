/// <summary>
/// Typed wave fields: counts and hp as int, currency as long, percentages as float, appear and boss
/// line types as int arrays.
/// </summary>
public class ZombieWaveProperties
{
    public int m_index;
    public int m_totalLineNum;
    public int m_standardHp;
    public long m_standardCurrency;
    public int m_appearMethod;
    public int[] m_appearType;
    public int m_bossType;
    public int[] m_bossLineType;
    public int m_bossStandardZombieHp;
    public float m_hpPercentage;
    public float m_currencyPercentage;
    public int m_reward;
    public int m_stageIndex;
}
