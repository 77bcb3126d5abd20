/// <summary>
/// Pairs a set index with an image index.
/// </summary>
public class WeaponSetSlotProperties
{
    public int m_setIndex;
    public int m_imageIndex;
}
