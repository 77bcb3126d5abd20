/// <summary>
/// Pairs an image index with a name string; no logic of its own.
/// </summary>
public class ManagedImageProperties
{
    public int m_index;
    public string m_name;
}
