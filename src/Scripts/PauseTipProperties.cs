/// <summary>
/// Pairs a pause tip index with a language index; no logic of its own.
/// </summary>
public class PauseTipProperties
{
    public int m_index;
    public int m_languageIndex;
}
