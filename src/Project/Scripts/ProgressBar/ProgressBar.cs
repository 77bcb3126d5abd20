/*
 * Shows the fill value reported by UIBaseProgress by stretching the fill image horizontally, so
 * 0.5 gives half width. The full and zero notifications are passed on to the assigned events.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : UIBaseProgress
{
    public UEventProgressUI m_onFullAmount;
    public UEventProgressUI m_onZeroAmount;
    public Image m_backgroundImage;
    public Image m_fillRectImage;

    protected override void OnArrivedFullAmount()
    {
        m_onFullAmount?.Invoke(this);
    }

    protected override void OnArrivedZeroAmount()
    {
        m_onZeroAmount?.Invoke(this);
    }

    protected override void OnChangedValue(float fillValue)
    {
        m_fillRectImage.rectTransform.localScale = new Vector3(fillValue, 1, 1);
    }
}
