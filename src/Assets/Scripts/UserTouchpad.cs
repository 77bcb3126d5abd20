/*
 * Forwards pointer down, pointer up, begin-drag and drag events from the UI event system to four
 * inspector-assigned events, passing only the pointer position. An unassigned event is skipped.
 */
using UnityEngine.EventSystems;

/// <summary>
/// 유저의 터치 기능 수행
/// </summary>
public class UserTouchpad : UnityEngine.MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IBeginDragHandler
{
    #region Inspector

    /// <summary>
    /// Each event receives eventData.position, the pointer's screen position in pixels, not a world
    /// position.
    /// </summary>
    public UEventVector2    m_onPointerDown;
    public UEventVector2    m_onPointerUp;
    public UEventVector2    m_onBeginDrag;
    public UEventVector2    m_onDrag;

    #endregion Inspector

    #region Public Method

    public void OnPointerDown(PointerEventData eventData)
    {
        if (m_onPointerDown != null)
            m_onPointerDown.Invoke(eventData.position);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (m_onPointerUp != null)
            m_onPointerUp.Invoke(eventData.position);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (m_onBeginDrag != null)
            m_onBeginDrag.Invoke(eventData.position);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (m_onDrag != null)
            m_onDrag.Invoke(eventData.position);
    }

    #endregion Public Method
}
