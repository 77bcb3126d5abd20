using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Owns the title scene's state machine. Static entry points forward to the live instance.
/// </summary>
public class TitleManager : Singleton<TitleManager> {
	public StateMachine<TitleManager> stateMachine {
		get;
		set;
	}

	public Camera m_mainCamera;

	public bool producingGameStartOver {
		get;
		set;
	}

	public static void GameStart() {
		// Does nothing when no instance exists. It still needs Start to have created the state
		// machine.
		Singleton<TitleManager>.instance?.InternalGameStart();
	}

	protected override void Awake() {
		base.Awake();
	}

	void Start () {
		this.stateMachine = new StateMachine<TitleManager>(this);
		this.stateMachine.Transition(new TitleManagerStateInitialize());
	}
	
	void Update () {
		this.StateRoutine();
	}

	public void Initialize() {
		TutorialSystemManager.Purge();
		// An unfinished tutorial takes priority. The next index is cleared + 1, so 0 cleared gives
		// tutorial 1.
		if(PlayerManager.IsTutorialOver() == false)  {
			int currentTutorial = PlayerManager.GetPlayerCurrentClearTutorial();
			int nextTutorial = currentTutorial + 1;
			TutorialSystemManager.GenerateSequence(nextTutorial);
			Singleton<StageSystemManager>.instance.GenerateTutorialStage(nextTutorial);
			Singleton<PlayerManager>.instance.currentTutorial = nextTutorial;
		}
		else {
			// Clamped to 1..MAX_STAGE. Cleared 0 gives stage 1, and cleared MAX_STAGE stays at
			// MAX_STAGE.
			int nextStage = Mathf.Clamp(Singleton<PlayerManager>.instance.GetPlayerCurrentClearStage() + 1, 1, Constants.MAX_STAGE);
			StageSystemManager.GenerateStage(nextStage);
			Singleton<PlayerManager>.instance.currentStage = nextStage;
		}

		ResourceManager.LoadPrefabs(ESceneName.TITLE);
		ObjectPoolManager.Initialize();
		TitleGUIManager.Initialize();
		PlatformGameServiceManager.Initialize();

		// Automatic sign-in happens at most once and only after terms are agreed. The flag is set
		// only when sign-in was attempted.
		if(PlayerManager.IsAlreadySignInOnce() == false) {
			if(PlayerManager.GetTermsOfServiceAgree()) {
				PlatformGameServiceManager.SignIn();
				PlayerManager.AlreadySignInOnce(true);
			}
		}

		SoundManager.PlaySoundBGM();
		SoundManager.PlaySoundBGM2();
	}

	public bool IsFirstTutorial() {
		bool isTutorialOver = PlayerManager.IsTutorialOver();
		int currentTutorial = PlayerManager.GetPlayerCurrentClearTutorial();
		return isTutorialOver == false && currentTutorial == 0;
	}

	Tween GUIFadeOut(float duration) {
		return TitleGUIManager.GUIFadeOut(duration);
	}

	Tween GUIFadeIn(float duration) {
		return TitleGUIManager.GUIFadeIn(duration);
	}

	Tween GameFadeIn(float duration) {
		return TitleGUIManager.GameFadeIn(duration);
	}

	Tween GameFadeOut(float duration) {
		return TitleGUIManager.GameFadeOut(duration);
	}

	Tween CameraMove(float value, float duration) {
		// SetRelative makes `value` an offset from the current Y, not a target.
		return this.m_mainCamera.transform.DOMoveY(value, duration)
		.SetRelative(true).SetEase(Ease.InCirc);
	}

	Tween GUIUpperMove(float value, float duration) {
		return TitleGUIManager.GUIUpperMove(value, duration);
	}

	Tween GUILowerMove(float value, float duration) {
		return TitleGUIManager.GUILowerMove(value, duration);
	}

	public void ProduceGUI() {
		Sequence seq = DOTween.Sequence();
		seq.Append(this.GameFadeIn(2.0f));
		// Starts after the 2 s fade-in. Join runs the lower panel's opposite 640 move alongside
		// the upper one.
		seq.Append(this.GUIUpperMove(-640.0f, 0.75f));
		seq.Join(this.GUILowerMove(640.0f, 0.75f)).InsertCallback(2.2f, ()=> {
		});
		seq.OnComplete(()=> {
			SeldevelAdsManager.ShowTitleBanner();
		});
	}

	public void ProduceGameStart() {
		Sequence seq = DOTween.Sequence();
		// The flag is false while this plays and true only once every joined part has finished.
		seq.OnStart(()=> this.producingGameStartOver = false);
		seq.Append(this.GUIUpperMove(640.0f, 0.75f));
		seq.Join(this.GUILowerMove(-640.0f, 0.75f));

		// Timeline: panels 0–0.75 s, camera 0.3–3.3 s, fade 1.5–3.0 s. The whole sequence ends at
		// 3.3 s.
		Sequence cameraSeq = DOTween.Sequence();
		cameraSeq.AppendInterval(0.3f);
		cameraSeq.Append(this.CameraMove(-3000.0f, 3.0f));
		seq.Join(cameraSeq);

		Sequence fadeSeq = DOTween.Sequence();
		fadeSeq.AppendInterval(1.5f);
		fadeSeq.Append(this.GameFadeOut(1.5f));
		seq.Join(fadeSeq);
		seq.OnComplete(()=> this.producingGameStartOver = true);
	}

	public void LoadGameScene() {
		ObjectPoolManager.Purge();
		SceneManager.LoadScene("Game");
	}

	public void LoadStoryScene() {
		ObjectPoolManager.Purge();
		SceneManager.LoadScene("Story");
	}

	private void InternalGameStart() {
		this.stateMachine.Transition(new TitleManagerStateGameStart());
	}

	public void StateRoutine() => this.stateMachine.Routine();
}
