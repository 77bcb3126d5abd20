using UnityEngine;
using DG.Tweening;

public class PauseUI : ManagedPanel {
	public bool canHidePanel {
		get;
		set;
	}

	CanvasGroup m_canvasGrop;
	Transform m_transform;

	public void Awake() {
		m_canvasGrop = GetComponent <CanvasGroup>();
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

		m_canvasGrop.alpha = 0f;
		m_canvasGrop.transform.localScale = Vector3.one * 0.5f;

		Sequence sequence = DOTween.Sequence();
		sequence.OnStart(() => {
		});
		sequence.Append(m_canvasGrop.DOFade(1.0f, 0.3F).SetEase(Ease.Linear));
		sequence.Join (m_canvasGrop.transform.DOScale (1.0f, 0.3F).SetEase(Ease.InExpo));
		sequence.OnComplete (() => {
			canHidePanel = true;
		});

	}

	public void OnRetryButton() {
		GameGUIManager.OnRetryButton (4);
	}

	public void OnHomeButton() {
		GameGUIManager.OnHomeButton (3);
	}
}
