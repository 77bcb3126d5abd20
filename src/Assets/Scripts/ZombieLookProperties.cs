/// <summary>
/// Integer fields of a look: image indices plus behaviour, costume and state types.
/// </summary>
public class ZombieLookProperties
{
    public int m_index;
    public int[] m_imageIndexArray;
    public int m_behaviourType;
    public int m_costumeType;
    public int m_costumeVariationType;
    public int m_stateType;
    public int m_stateVariationType;
}
