/*
 * Drives one game scene. A state machine is built in Start and ticked from Update. The public
 * methods set up subsystems, spawn zombie lines, judge clear or lose, play DOTween intros and
 * outros, and purge pools before loading the next scene. The manager keeps its own time scale,
 * separate from Unity's Time.timeScale, and announces each change through
 * onChangedTimeScaleDelegate; GetDeltaTime applies that scale. Static wrappers reach the singleton
 * and do nothing, or return a neutral value, when no instance exists. The producing flags turn
 * true only when each tween sequence completes, so they mark the end of each intro or outro.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Eppy;
using DG.Tweening;

public class GameManager : Singleton<GameManager>
{
    /// <summary>
    /// At the start of each intro its local y is set to 1280, and CameraMove then lowers it by 640.
    /// </summary>
    public Camera m_mainCamera;

    public StateMachine<GameManager> stateMachine { get; set; }
    /// <summary>
    /// Set true by the intro sequences as the fade-in begins; nothing in this class sets it false
    /// again.
    /// </summary>
    public bool makableZombies { get; private set; }
    /// <summary>
    /// These four flags are only ever set true, each by the OnComplete of its Produce method's
    /// sequence, so they stay true for the rest of this instance's life.
    /// </summary>
    public bool producingGameStartOver { get; private set; }
    public bool producingGoNextStageOver { get; private set; }
    public bool producingGoHomeOver { get; private set; }
    public bool producingTutorialGameStartOver { get; private set; }
    /// <summary>
    /// Read once in Initialize from StageSystemManager and passed to the clear panel.
    /// </summary>
    public int clearStageReward { get; private set; }
    public bool gameOver { get; set; }
    public bool gameLose { get; set; }
    public bool gameClear { get; set; }
	/// <summary>
	/// Created in Initialize; InternalSetTimeScale invokes it with every new value, and the
	/// null-conditional call there keeps earlier calls harmless.
	/// </summary>
	public UEventFloat onChangedTimeScaleDelegate { get; set; }
	/// <summary>
	/// Returns false rather than throwing when no GameManager exists.
	/// </summary>
	public static bool IsGameOver() {
		if(Singleton<GameManager>.instance == null)
			return false;
		return Singleton<GameManager>.instance.gameOver;
	}
	/// <summary>
	/// A win needs both gameOver and gameClear; ClearStage sets only gameClear.
	/// </summary>
	public static bool IsWin() {
		GameManager instance = Singleton<GameManager>.instance;
		if(instance) {
			if(instance.gameOver && instance.gameClear)
				return true;
		}
		return false;
	}
	/// <summary>
	/// Paused means the internal time scale is zero or below; Unity's Time.timeScale is not
	/// consulted.
	/// </summary>
	public static bool GamePaused() {
		GameManager instance = Singleton<GameManager>.instance;
		if(Util.IsNull(instance))
			return false;
		return instance.InternalGamePaused();
	}
	public static void GoHome(int interstitialAdType) {
        Singleton<GameManager>.instance?.InternalGoHome(interstitialAdType);
    }
	public static void GoNext() {
        Singleton<GameManager>.instance?.InternalGoNext();
    }
	public static void Retry(int interstitialAdType) {
        Singleton<GameManager>.instance?.InternalRetry(interstitialAdType);
    }
	/// <summary>
	/// Pause and Resume change only the internal scale, so code using GetDeltaTime stops while
	/// Unity time keeps running; SystemPause and SystemResume instead stop and restart Unity's
	/// Time.timeScale.
	/// </summary>
	public static void Pause() {
        Singleton<GameManager>.instance?.InternalPause();
    }
	public static void Resume() {
        Singleton<GameManager>.instance?.InternalResume();
    }
	public static void SystemPause() {
		GameFXManager.ChangeToScreenFXLayer();
		Time.timeScale = 0;
	}
	public static void SystemResume() {
		GameFXManager.ChangeToUITopFXLayer();
        Time.timeScale = 1;
	}
	/// <summary>
	/// Scales Unity's smoothed frame time by the internal scale: a 0.016 s frame at scale 5 gives
	/// 0.08, and a paused game gives 0.
	/// </summary>
	public static float GetDeltaTime() {
		GameManager instance = Singleton<GameManager>.instance;
		if(instance != null)
			return Time.smoothDeltaTime * instance.InternalGetTimeScale();
		return Time.smoothDeltaTime;
	}
	protected override void Awake () {
		base.Awake();
	}
	/// <summary>
	/// The state machine exists only from Start on, so StateRoutine must not run before it.
	/// </summary>
	void Start () {
		stateMachine = new StateMachine<GameManager>(this);
		stateMachine.Transition(new GameManagerStateInitialize());
	}
	void Update () {
		StateRoutine();
	}
	/// <summary>
	/// Order matters here. The time-scale event must exist before InternalSetTimeScale runs and
	/// before ObjectPoolManager.SetTimeScaleEvents hands it to the pool together with the current
	/// scale of 1. The bomb and gift flags are reset so each stage may insert one of each again.
	/// </summary>
	public void Initialize() {
		DOTween.Init();
		ResourceManager.LoadPrefabs(ESceneName.GAME_SCENE);
		onChangedTimeScaleDelegate = new UEventFloat();
		InternalSetTimeScale(1f);
		ObjectPoolManager.Initialize();
		ObjectPoolManager.SetTimeScaleEvents(onChangedTimeScaleDelegate, InternalGetTimeScale());
		GameGUIManager.Initialize();
		GameFXManager.Initialize();
		if(TutorialSystemManager.IsGenerated())
			TutorialSystemManager.Initialize();
		clearStageReward = StageSystemManager.GetStageReward();
		m_generatedSpecialZombieBomb = false;
		m_generatedSpecialZombieGift = false;
	}
	/// <summary>
	/// Takes the next zombie line from the stage. When hookingFlagOption is set, the line gets a
	/// coin-flip chance to receive a bomb and another for a gift, each tried only until one
	/// insertion has succeeded since Initialize. Returns the executer's result, or 1 when no
	/// ZombieSystemExecuter is pooled or no lines remain.
	/// </summary>
	public int CreateZombie(bool hookingFlagOption = true) {
		ZombieSystemExecuter system = ObjectPoolManager.GetManagedObject<ZombieSystemExecuter>(0);
		if(system != null) {
			if(StageSystemManager.GetRemainZombieLineCount() > 0) {
				Eppy.Tuple<int, Eppy.Tuple<int, float, long>[]> zombieLine = StageSystemManager.GetOneZombieLine();
				if(hookingFlagOption) {
					if(!m_generatedSpecialZombieBomb && StageSystemManager.CanMakeBomb() == true) {
						if(Util.RandomBool() == true ) {
							m_generatedSpecialZombieBomb = StageSystemManager.HookInsertBomb(ref zombieLine);
						}
					}
					if(!m_generatedSpecialZombieGift && StageSystemManager.CanMakeGift() == true) {
						if(Util.RandomBool() == true ) {
							m_generatedSpecialZombieGift = StageSystemManager.HookInsertGift(ref zombieLine);
						}
					}
				}
				return system.CreateZombie(zombieLine.Item1, zombieLine.Item2);
			}
		}
		return 1;
	}
	/// <summary>
	/// Tutorial and pool state are purged before every scene load.
	/// </summary>
	public void LoadTitleScene() {
		TutorialSystemManager.Purge();
		ObjectPoolManager.Purge();
		SceneManager.LoadScene("Title");
	}
	public void LoadEndingScene() {
		TutorialSystemManager.Purge();
		ObjectPoolManager.Purge();
		SceneManager.LoadScene("Ending");
	}
	public void LoadGameScene() {
		TutorialSystemManager.Purge();
		// 튜토리얼 세팅.
		if(DataManager.IsTutorialOver() == false) {
			int tutorial = PlayerManager.GetPlayerCurrentClearTutorial();
			int loadStageNumber = Mathf.Clamp(tutorial + 1, 1, 5);
			TutorialSystemManager.GenerateSequence(loadStageNumber);
			bool generateTutorialSuccess = Singleton<StageSystemManager>.instance.GenerateTutorialStage(loadStageNumber);
			Singleton<PlayerManager>.instance.currentTutorial = loadStageNumber;
			}
		// 튜토리얼 후 스테이지 세팅.
		else {
			// Clamped to MAX_STAGE, so once the last stage is cleared, that last stage is loaded
			// again.
			int loadStageNumber = Mathf.Clamp(Singleton<PlayerManager>.instance.GetPlayerCurrentClearStage() + 1, 1, Constants.MAX_STAGE);
			bool generateStageSuccess = StageSystemManager.GenerateStage(loadStageNumber);
			Singleton<PlayerManager>.instance.currentStage = loadStageNumber;
		}
		ObjectPoolManager.Purge();
		SceneManager.LoadScene("Game");
	}
	/// <summary>
	/// Clear only when no zombie lines remain and the pool lists no ZombieController; a null list
	/// counts as not clear.
	/// </summary>
	public bool IsClear() {
		List<ZombieController> zombieControllers = ObjectPoolManager.GetManagedObjects<ZombieController>(false);
		bool isClear = false;
		if(zombieControllers != null) {
			if(StageSystemManager.GetRemainZombieLineCount() <= 0 && zombieControllers.Count <= 0x00)
				isClear = true;
		}
		return isClear;
	}
	public bool IsLose() {
        return PlayerManager.IsDie();
    }
	/// <summary>
	/// A run with no hits counts as perfect. The panel gets the perfect flag, and the stored
	/// perfect-clear count goes up by one: a stored 4 becomes 5, and 5 is reported. The perfect gem
	/// reward is passed in both cases.
	/// </summary>
	public void ShowClearUI() {
		long reward = Singleton<PlayerManager>.instance.GetPlayerDefaultProperties().m_perfectClearGems;
		// Reads the stored clear stage, so it reflects the stage just played only after ClearStage
		// has saved it.
		bool endingStageClear = IsEndingStage();
		
		if(Singleton<PlayerManager>.instance.hitCount > 0x00) {
			Singleton<GameGUIManager>.instance.ShowClearPanel(Singleton<PlayerManager>.instance.currentStage, Singleton<PlayerManager>.instance.acquiredCurrency, clearStageReward, reward, false, endingStageClear);
		}
		else {
			Singleton<GameGUIManager>.instance.ShowClearPanel(Singleton<PlayerManager>.instance.currentStage, Singleton<PlayerManager>.instance.acquiredCurrency, clearStageReward, reward, true, endingStageClear);
			int perfectClearCount = DataManager.GetPerfectClearCount();
			DataManager.SetPerfectClearCount(perfectClearCount + 0x01);
			PlatformGameServiceManager.ReportPerfectClear(perfectClearCount + 0x01);
			}
		Singleton<GameGUIManager>.instance.ShowPlayerGems(Singleton<PlayerManager>.instance.gems);
		GameGUIManager.ReportKillZombie(DataManager.GetKillZombieCount());
    }
	public void ShowLoseUI() {
		Singleton<GameGUIManager>.instance.ShowLosePanel(Singleton<PlayerManager>.instance.currentStage);
		GameGUIManager.ReportKillZombie(DataManager.GetKillZombieCount());
	}
	/// <summary>
	/// Besides saving progress, tracks the win streak. With current 3 and best 3, current becomes
	/// 4, best becomes 4 and 4 is reported; with best 6, only the current count changes.
	/// </summary>
	public void ClearStage() {
		StageSystemManager.IncreaseCountingSuccessiveClearStage();
		int clearedStage = Singleton<PlayerManager>.instance.currentStage;
		Singleton<PlayerManager>.instance.SetPlayerCurrentClearStage(clearedStage);
		gameClear = true;
		SeldevelUserEventManager.AddEventWithCustomParameters("CLEAR_STAGE_EVENT_TOKEN", new Eppy.Tuple<string, string>[] { new Eppy.Tuple<string, string>("cleared_stage_number", clearedStage.ToString()) });
		SeldevelUserEventManager.AddEventWithCustomParameters("OPEN_STAGE_EVENT_TOKEN", new Eppy.Tuple<string, string>[] { new Eppy.Tuple<string, string>("opened_stage_number", (clearedStage + 1).ToString()) });
		int continuCurrentWinCount = DataManager.GetContinuCurrentWinCount();
		DataManager.SetContinuCurrentWinCount(continuCurrentWinCount + 1);
		if(DataManager.GetContinuMaxWinCount() < continuCurrentWinCount + 1) {
			DataManager.SetContinuMaxWinCount(continuCurrentWinCount + 1);
			PlatformGameServiceManager.ReportContinuClear(continuCurrentWinCount + 1);
		}
		PlatformGameServiceManager.ReportClearStage(clearedStage);
		GameGUIManager.PlayerSkillDisable();
	}
	/// <summary>
	/// Resets the win streak that ClearStage builds.
	/// </summary>
	public void LoseStage() {
		DataManager.SetContinuCurrentWinCount(0);
		gameLose = true;
	}
	public void InitializeCountingSuccessiveClearStage() {
		StageSystemManager.InitializeCountingSuccessiveClearStage();
	}
	/// <summary>
	/// Five cleared tutorials end the tutorial, matching the 1..5 clamp in LoadGameScene.
	/// </summary>
	public void ClearTutorial() {
		int clearedTutorial = PlayerManager.GetPlayerCurrentClearTutorial() + 1;
		StageSystemManager.InitializeCountingSuccessiveClearStage();
		PlayerManager.SetPlayerCurrentClearTutorial(clearedTutorial);
		if(clearedTutorial >= 5)
			PlayerManager.SetTutorialOver(true);
	}
	/// <summary>
	/// Timeline: after a 0.5 s wait, PlayerMove (2.8 s) runs from 0.5 to 3.3. The joined transition
	/// also starts at 0.5, waits 1.5 s and fades out from 2.0 to 3.5, so the flag turns true at 3.5
	/// s.
	/// </summary>
	public void ProduceGoNext() {
		GameFXManager.ChangeToScreenFXLayer();
		Sequence sequence = DOTween.Sequence();
		sequence.AppendInterval(0.5f);
		sequence.Append(PlayerMove());
		Sequence gameTransition = DOTween.Sequence();
		gameTransition.AppendInterval(1.5f);
		gameTransition.Append(GameFadeOut(1.5f));
		sequence.Join(gameTransition);
		sequence.OnComplete(() => {
			GameFXManager.ChangeToUITopFXLayer();
			producingGoNextStageOver = true;
			});
	}
	/// <summary>
	/// Starts with the camera at y 1280 and the internal time scale at 5 while the screen fades in
	/// and the camera drops 640. The joined callback enables zombie creation at the start of that
	/// fade. After the GUI bars slide in, the wave banner sequence restores the saved scale as it
	/// begins.
	/// </summary>
	public void ProduceGameStart() {
		Sequence sequence = DOTween.Sequence();
		// Shared by two closures: filled when the sequence starts and read when the wave banner
		// starts.
		float _oldTimeScale = 0x00;
		sequence.OnStart(() => {
				Vector3 belowposition = m_mainCamera.transform.localPosition;
				belowposition.y = 1280f;
				m_mainCamera.transform.localPosition = belowposition;
				GUIRaycastOnWaveStart();
				_oldTimeScale = m_timescale;
				InternalSetTimeScale(0x05);
			});
		sequence.Append(GameFadeIn(1.5f));
		sequence.Join(CameraMove(-640f, 2f));
		Sequence order = DOTween.Sequence();
		order.AppendCallback(() => {
			makableZombies = true;
			gameOver = false;
			});
		sequence.Join(order);
		Sequence guiMovementSequence = DOTween.Sequence();
		guiMovementSequence.Append(GUIUpperMove(-240f, 0.5f));
		guiMovementSequence.Join(GUILowerMove(240f, 0.5f));
		sequence.Append(guiMovementSequence);
		Sequence waveStartSequence = DOTween.Sequence();
		waveStartSequence.OnStart(() => {
			SetWaveStartTxt(Singleton<PlayerManager>.instance.currentStage);
			SetWaveStartAlpha(0f);
			SetWaveStartLocalScale(3f);
			InternalSetTimeScale(_oldTimeScale);
			});
		// The banner shows over 1 s, then fades and scales together over 0.3 s. The start sound
		// plays at 1.3 s, when both of those end, and the banner then hides over 1 s.
		waveStartSequence.Append(GUIDisplayWaveStart( 1f, 1.0f ));
		waveStartSequence.Append(GUIWaveStartFade(	 1f, 0.3f));
		waveStartSequence.Join(GUIWaveStartScale(	 1f, 0.3f)).InsertCallback( 1.3f, () => SoundManager.PlayEffectGameStart() );
		waveStartSequence.Append(GUIDisplayWaveStart(0f, 1.0f));
		// Completion of the banner marks the end of the whole intro.
		waveStartSequence.OnComplete(() => {
			GUIRaycastOffWaveStart();
			producingGameStartOver = true;
			if(TutorialSystemManager.IsGuidable()) {
				GameGUIManager.AttachGameStartGuide();
				}
			});
		sequence.Append(waveStartSequence);
	}
	/// <summary>
	/// Follows the same camera and fade path as ProduceGameStart, but runs at the tutorial
	/// fast-forward speed. When the GUI bars finish moving it drops straight back to scale 1 and
	/// re-enables touch; there is no wave banner.
	/// </summary>
	public void ProduceTutorialGameStart() {
		Sequence sequence = DOTween.Sequence();
		sequence.OnStart(() => {
				Vector3 belowposition = m_mainCamera.transform.localPosition;
				belowposition.y = 1280f;
				m_mainCamera.transform.localPosition = belowposition;
				InternalSetTimeScale(TutorialSystemManager.GetTutorialFastForwardSpeed());
				});
		sequence.AppendInterval(0.1f);
		Sequence waitTutorialGuideBattleBarRenewalSequence = DOTween.Sequence();
		waitTutorialGuideBattleBarRenewalSequence.AppendInterval(0.1f);
		waitTutorialGuideBattleBarRenewalSequence.AppendCallback(() => {
			});
		sequence.Append(GameFadeIn(1.5f));
		sequence.Join(waitTutorialGuideBattleBarRenewalSequence);
		sequence.Join(CameraMove(-640f, 2f));
		Sequence order = DOTween.Sequence();
		order.AppendCallback(() => {
			makableZombies = true;
			gameOver = false;
			});
		sequence.Join(order);
		Sequence guiMovementSequence = DOTween.Sequence();
		guiMovementSequence.Append(GUIUpperMove(-240f, 0.5f));
		guiMovementSequence.Join(GUILowerMove(240f, 0.5f));
		guiMovementSequence.OnComplete(() => {
			producingTutorialGameStartOver = true;
			InternalSetTimeScale(1f);
			GUITouchEnable(true);
			});
		sequence.Append(guiMovementSequence);
	}
	/// <summary>
	/// Fades out over 1.5 s on the screen FX layer, then restores the UI top layer and sets the
	/// flag.
	/// </summary>
	public void ProduceGoHome() {
		GameFXManager.ChangeToScreenFXLayer();
		Sequence sequence = DOTween.Sequence();
		sequence.Append(GameFadeOut(1.5f));
		sequence.OnComplete(() => {
			GameFXManager.ChangeToUITopFXLayer();
			producingGoHomeOver = true;
			});
	}
	public bool IsTutorialPlayOver() {
		return TutorialSystemManager.IsOver();
	}
	public bool IsTutorialGenerated() {
		return TutorialSystemManager.IsGenerated();
	}
	public void TutorialSequence() { 
		TutorialSystemManager.PlayTutorial();
	}
	public void RecoveryHp() {
		PlayerManager.RecoveryPlayerHp();
	}
	public void ShowInterstitial(int type) {
		SeldevelAdsManager.ShowInterstitial(type);
	}
	public void GUITouchEnable(bool enable) {
		GameGUIManager.GUITouchEnable(enable);
	}
	public void DisablePauseButton() {
		GameGUIManager.SetActivePauseButton(false);
	}
	public void EnablePauseButton() {
		GameGUIManager.SetActivePauseButton(true);
	}
	public bool IsEndingStage() {
        return Singleton<PlayerManager>.instance.GetPlayerCurrentClearStage() == Constants.MAX_STAGE;
    }
	public bool AlreadySeenEnding() {
		return PlayerManager.AlreadySeenEnding();
	}
	/// <summary>
	/// Swaps the pooled player for a go-next copy at the same position. The copy hops 180 up over
	/// 0.6 s while pulsing to scale 1.5 and back, waits 0.2 s, then moves to board cell (0, 7) over
	/// 2 s. The player's position is read before the pooled player is destroyed.
	/// </summary>
	Tween PlayerMove() {
		PlayerGoNextController playerControllerOriginal = ResourceManager.GetPrefabInScene<PlayerGoNextController>();
		PlayerController player = ObjectPoolManager.GetManagedObject<PlayerController>(0);
		PlayerGoNextController _playerGoNextController = ObjectPoolManager.Instantiate<PlayerGoNextController>(playerControllerOriginal, player.transform.position, null);
		BoardSystem boardSystem = ObjectPoolManager.GetManagedObject<BoardSystem>(0);
		Vector3 playerBattlePosition = boardSystem.GetPosition(0, 7);
		ObjectPoolManager.Destroy(player);
		Sequence sequence = DOTween.Sequence();
		sequence.OnStart(() => _playerGoNextController.PlayAnimation());
		sequence.Append(_playerGoNextController.transform.DOMoveY(180f, 0.6f).SetRelative().SetEase(Ease.Linear));
		sequence.Join(_playerGoNextController.transform.DOScale(1.5f, 0.3f).SetLoops(2, LoopType.Yoyo));
		sequence.AppendInterval(0.2f);
		sequence.Append(_playerGoNextController.transform.DOMove(playerBattlePosition, 2f).SetEase(Ease.Linear));
		return sequence;
	}
	Tween GUIFadeOut(float duration) {
		return GameGUIManager.GUIFadeOut(duration);
	}
	Tween GUIFadeIn(float duration) {
		return GameGUIManager.GUIFadeIn(duration);
	}
	Tween GameFadeIn(float duration) {
		return GameGUIManager.GameFadeIn(duration);
	}
	Tween GameFadeOut(float duration) {
		return GameGUIManager.GameFadeOut(duration);
	}
	Tween GUIUpperMove(float value, float duration) {
		return GameGUIManager.GUIUpperMove(value, duration);
	}
	Tween GUILowerMove(float value, float duration) {
		return GameGUIManager.GUILowerMove(value, duration);
	}
	Tween GUIDisplayWaveStart(float value, float duration) {
		return GameGUIManager.GUIDisplayWaveStart(value, duration);
	}
	void GUIRaycastOffWaveStart() {
		GameGUIManager.GUIRaycastOffWaveStart();
	}
	void GUIRaycastOnWaveStart() {
		GameGUIManager.GUIRaycastOnWaveStart();
	}
	void SetWaveStartTxt(int value) {
		GameGUIManager.SetWaveStartTxt(value);
	}
	void SetWaveStartAlpha(float value) {
		GameGUIManager.SetWaveStartAlpha(value);
	}
	void SetWaveStartLocalScale(float value) {
		GameGUIManager.SetWaveStartLocalScale(value);
	}
	Tween GUIWaveStartFade(float value, float duration){
		return GameGUIManager.GUIWaveStartFade(value, duration);
	}
	Tween GUIWaveStartScale(float value, float duration){
		return GameGUIManager.GUIWaveStartScale(value, duration);
	}
	/// <summary>
	/// Moves along world y relative to the camera's current position, with an ease-out.
	/// </summary>
	Tween CameraMove(float value, float duration) {
		return m_mainCamera.transform.DOMoveY(value, duration).SetRelative().SetEase(Ease.OutCirc);
	}

    void InternalPause(){
		GameFXManager.ChangeToScreenFXLayer();
		InternalSetTimeScale(0);
    }

    void InternalResume(){
		GameFXManager.ChangeToUITopFXLayer();
		InternalSetTimeScale(1);
    }
	private bool InternalGamePaused() {
		return InternalGetTimeScale() <= 0.0f;
	}
    void InternalGoNext(){
        stateMachine.Transition(new GameManagerStateGoNext());
    }

	void InternalGoHome(int interstitialAdType){
		stateMachine.Transition(new GameManagerStateGoHome(interstitialAdType));
	}

    void InternalRetry(int interstitialAdType){
        stateMachine.Transition(new GameManagerStateRetry(interstitialAdType));
    }
	void InternalSetTimeScale(float timescale) {
		m_timescale = timescale;
		onChangedTimeScaleDelegate?.Invoke(m_timescale);
	}

	float InternalGetTimeScale() { return m_timescale; }

	
	/// <summary>
	/// Runs the current state each frame from Update.
	/// </summary>
	public void StateRoutine() { stateMachine.Routine(); }

	/// <summary>
	/// Allow at most one successful bomb insertion and one gift insertion per stage; both are reset
	/// in Initialize.
	/// </summary>
	bool m_generatedSpecialZombieBomb;
	bool m_generatedSpecialZombieGift;
	/// <summary>
	/// The game's own time scale, independent of Time.timeScale; read through GetDeltaTime and
	/// InternalGamePaused.
	/// </summary>
	float m_timescale;
}
