/*
 * Fields of a stage theme; UnityEngine is needed only for Color.
 */
using UnityEngine;

public class StageBackgroundThemeProperties
{
    public int m_index;
    public int[] m_backgroundArray;
    public int[] m_objectsArray;
    public int m_barricadeIndex;
    public Color m_overlayColor;
}
