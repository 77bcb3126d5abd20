/// <summary>
/// One indexed text entry holding a string and a size number for each of kr, en and jp.
/// </summary>
public class LanguageDataProperties
{
    public int m_index;
    public string m_kr;
    public int m_krSize;
    public string m_en;
    public int m_enSize;
    public string m_jp;
    public int m_jpSize;
}
