/// <summary>
/// Pairs a sound index with a name string; no logic of its own.
/// </summary>
public class ManagedSoundProperties
{
    public int m_index;
    public string m_name;
}
