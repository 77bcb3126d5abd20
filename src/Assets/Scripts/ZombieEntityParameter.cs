/*
 * An entity index with its component parameter list, which starts null.
 */
using System.Collections.Generic;

public class ZombieEntityParameter
{
    public int m_index;
    public List<ZombieComponentParameter> m_componentParameters;
}
