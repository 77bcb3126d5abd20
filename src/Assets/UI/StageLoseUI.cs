/*
 * Stage-failure panel. ShowStageLoseUI writes the wave label, and PanelAnimationPlay fades in the
 * background, then the panel, then the result group over about 2.3 seconds, with the fail sound at
 * 2 s. canHidePanel becomes true only when that timeline completes. The retry and home buttons
 * forward to GameGUIManager with interstitial ad constants.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StageLoseUI : ManagedPanel
{
    public bool canHidePanel { get; set; }


    private CanvasGroup m_canvasGroup;
    private Transform m_transform;

    public CanvasGroup m_backBg;
    public Text m_currentStage;
    public CanvasGroup m_resultGroup;

    void Awake()
    {
        m_canvasGroup = GetComponent<CanvasGroup>();
        m_transform = transform;
    }

    public override void OnDisabled()
    {
        base.OnDisabled();
    }

    public override void OnInitialize()
    {
        base.OnInitialize();
        this.canHidePanel = false;
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        base.OnRecycled(prefab);
    }

    public void ShowStageLoseUI(int stageNum)
    {
        m_currentStage.text = string.Format("WAVE {0}", stageNum);
    }

    public override void PanelAnimationPlay()
    {
        this.canHidePanel = false;

        m_backBg.alpha = 0.0f;
        m_canvasGroup.alpha = 0.0f;
        m_resultGroup.alpha = 0.0f;
        // The result group starts at 3x scale and shrinks to 1 while it fades in.
        m_resultGroup.transform.localScale = Vector3.one * 3;

        Sequence mySequence = DOTween.Sequence();
        mySequence.OnStart(() =>
        {

        });
        mySequence.Append(m_backBg.DOFade(1.0f, 1.0f).SetEase(Ease.Linear));
        mySequence.Append(m_canvasGroup.DOFade(1.0f, 1.0f).SetEase(Ease.Linear));
        mySequence.Append(m_resultGroup.DOFade(1.0f, 0.3f).SetEase(Ease.OutCubic));
        // The callback inserted at 2.0 s plays the fail sound as the result group begins to
        // appear.
        mySequence.Join(m_resultGroup.transform.DOScale(1.0f, 0.3f).SetEase(Ease.InExpo)).InsertCallback(2.0f, () =>
        {
            SoundManager.PlayEffectWaveFailed();
        });

        mySequence.OnComplete(() =>
        {
            // Until this runs, canHidePanel stays false, including after OnInitialize.
            this.canHidePanel = true;
        });
    }

    public void OnRetryButton()
    {
        GameGUIManager.OnRetryButton(Constants.ADS_INTERSTITIAL_FAIL_RETRY);
    }

    public void OnHomeButton()
    {
        GameGUIManager.OnHomeButton(Constants.ADS_INTERSTITIAL_FAIL_HOME);
    }
}
