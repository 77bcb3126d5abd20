/*
 * A panel that, when PanelAnimationPlay is called, fades its CanvasGroup in from fully transparent
 * while scaling it from half to full size over 0.3 seconds; its lifecycle overrides do nothing.
 */
using UnityEngine;
using DG.Tweening;

public class DefaultPanel : ManagedPanel
{
    private CanvasGroup m_canvasGroup;
    private Transform m_transform;

    public void Awake()
    {
        m_canvasGroup = GetComponent<CanvasGroup>();
        m_transform = transform;
    }

    public override void OnDisabled()
    {
    }

    public override void OnInitialize()
    {
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
    }

    public override void PanelAnimationPlay()
    {
        m_canvasGroup.alpha = 0.0f;
        m_canvasGroup.transform.localScale = Vector3.one * 0.5f;

        Sequence sequence = DOTween.Sequence();
        sequence.OnStart(() =>
        {
        });
        {
            sequence.Append(m_canvasGroup.DOFade(1.0f, 0.3f).SetEase(Ease.Linear));
            // Join runs the eased scale alongside the linear fade instead of after it.
            sequence.Join(m_canvasGroup.transform.DOScale(1.0f, 0.3f).SetEase(Ease.InExpo));
        }
        sequence.OnComplete(() =>
        {
        });
    }
}
