/*
 * Pause panel that fades and scales in the same way as the level-up panel, and hands retry and
 * home presses to GameGUIManager, each with its own ad constant. canHidePanel stays false until
 * the 0.3-second intro tween completes.
 */
using UnityEngine;
using DG.Tweening;

public class PauseUI : ManagedPanel {
	public bool canHidePanel {
		get;
		set;
	}

	CanvasGroup m_canvasGroup;
	Transform m_transform;

	public void Awake() {
		m_canvasGroup = GetComponent <CanvasGroup>();
		m_transform = transform;
	}

	public override void OnDisabled ()
	{
	}
	
	public override void OnInitialize ()
	{
		canHidePanel = false;
	}
	
	public override void OnRecycled (ManagedGameObject prefab)
	{
	}

	public override void PanelAnimationPlay ()
	{
		canHidePanel = false;

		m_canvasGroup.alpha = 0f;
		// The canvas group sits on this same object, so scaling its transform scales the whole
		// panel.
		m_canvasGroup.transform.localScale = Vector3.one * 0.5f;

		Sequence sequence = DOTween.Sequence();
		sequence.OnStart(() => {
		});
		sequence.Append(m_canvasGroup.DOFade(1.0f, 0.3F).SetEase(Ease.Linear));
		sequence.Join (m_canvasGroup.transform.DOScale (1.0f, 0.3F).SetEase(Ease.InExpo));
		sequence.OnComplete (() => {
			canHidePanel = true;
		});

	}

	/// <summary>
	/// Retry passes the pause-retry ad constant, and home below passes the pause-home constant.
	/// </summary>
	public void OnRetryButton() {
		GameGUIManager.OnRetryButton (Constants.ADS_INTERSTITIAL_PAUSE_RETRY);
	}

	public void OnHomeButton() {
		GameGUIManager.OnHomeButton (Constants.ADS_INTERSTITIAL_PAUSE_HOME);
	}
}
