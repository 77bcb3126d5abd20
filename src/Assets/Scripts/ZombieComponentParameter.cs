/// <summary>
/// Component type and variation with its raw string parameters.
/// </summary>
public class ZombieComponentParameter
{
    public int m_type;
    public int m_typeVariation;
    public string[] m_parameters;
}
