/// <summary>
/// A line's index, random table, zombie type array and line number.
/// </summary>
public class ZombieLineProperties
{
    public int m_index;
    public int[] m_randomTable;
    public int[] m_zombieType;
    public int m_lineNumber;
}
