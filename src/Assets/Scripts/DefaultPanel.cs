using UnityEngine;
using DG.Tweening;

public class DefaultPanel : ManagedPanel
{
    private CanvasGroup m_canvasGrop;
    private Transform m_transform;

    public void Awake()
    {
        m_canvasGrop = GetComponent<CanvasGroup>();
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
        m_canvasGrop.alpha = 0.0f;
        m_canvasGrop.transform.localScale = Vector3.one * 0.5f;

        Sequence sequence = DOTween.Sequence();
        sequence.OnStart(() =>
        {
        });
        {
            sequence.Append(m_canvasGrop.DOFade(1.0f, 0.3f).SetEase(Ease.Linear));
            sequence.Join(m_canvasGrop.transform.DOScale(1.0f, 0.3f).SetEase(Ease.InExpo));
        }
        sequence.OnComplete(() =>
        {
        });
    }
}
