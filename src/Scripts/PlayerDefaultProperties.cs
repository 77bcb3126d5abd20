/// <summary>
/// Default player values in one row: level and long amounts, an index per weapon kind, language and
/// sound settings, claymore and flame costs with their increases, and a version number.
/// </summary>
public class PlayerDefaultProperties
{
    public int m_index;
    public int m_level;
    public long m_currency;
    public long m_gems;
    public int m_rifleIndex;
    public int m_heavyIndex;
    public int m_machineIndex;
    public int m_language;
    public int m_backgroundMusic;
    public int m_soundEffect;
    public long m_claymoreCost;
    public long m_flameCost;
    public long m_increaseClaymoreCost;
    public long m_increaseFlameCost;
    public long m_perfectClearGems;
    public int m_versionInfo;
}
