/// <summary>
/// Off/on switch state, with m_off as 0 and m_on as 1.
/// </summary>
public enum EAudioState
{
    m_off = 0,
    m_on = 1
}
