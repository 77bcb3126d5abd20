/*
 * Runs the loading scene through a two-state machine, then starts the user-event, Tapjoy and ads
 * services and loads the Title scene. Start builds the machine and enters the initialize state,
 * and Update ticks it each frame. The states call Initialize, then ProcessLoading and
 * LoadTitleScene. LoadTitleScene's coroutine waits on each connection for at most three seconds
 * and moves on whether or not it connected.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using TapjoyUnity;

public class LoadingManager : Singleton<LoadingManager>
{
    private const string TAPJOY_SDK_KEY = "YOUR_TAPJOY_SDK_KEY";
    private bool m_tapjoyConnected;
    /// <summary>
    /// Shared with the state classes, which call Transition on it from their OnEntry.
    /// </summary>
    public StateMachine<LoadingManager> stateMachine { get; set; }

    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    void Start()
    {
        this.stateMachine = new StateMachine<LoadingManager>(this);
        this.stateMachine.Transition(new LoadingManagerStateInitialize());
    }

    // Update is called once per frame
    void Update()
    {
        this.StateRoutine();
    }

    public void Initialize()
    {
        ResourceManager.LoadPrefabs(ESceneName.LOADING);
        ObjectPoolManager.Initialize();
        SoundManager.Initialize();
        InAppPurchaserManager.Initialize();
        HttpManager.Initialize();
    }

    public void ProcessLoading()
    {
        ResourceManager.LoadPersistentAssets();
        PlayerManager.DataInit();
        HttpManager.StartSession();
        HttpManager.StartPaymentState();
    }

    public void LoadTitleScene()
    {
        base.StartCoroutine(this.CoroutInitialize());
    }

    private IEnumerator CoroutInitialize()
    {
        SeldevelUserEventManager.Initialize();

        // Time.time is scaled game time. Each pass yields one frame, and the loop gives up after
        // more than 3 seconds, so a missing connection only delays the Title scene.
        float _startTime = Time.time;
        while (!SeldevelUserEventManager.IsConnected())
        {
            if (Time.time - _startTime > 3.0f)
            {
                break;
            }

            yield return null;
        }

        SeldevelUserEventManager.AddEvent("4gilsh");
        SeldevelUserEventManager.AddEvent("74fnd3");

        Tapjoy.Connect(TAPJOY_SDK_KEY);

        m_tapjoyConnected = false;

        // Removing before adding leaves a single subscription even if this coroutine runs more
        // than once.
        Tapjoy.OnConnectSuccess -= this.InternalTapjoyOnConnectSuccess;
        Tapjoy.OnConnectSuccess += this.InternalTapjoyOnConnectSuccess;

        Tapjoy.OnConnectFailure -= this.InternalTapjoyOnConnectFailure;
        Tapjoy.OnConnectFailure += this.InternalTapjoyOnConnectFailure;

        _startTime = Time.time;
        while (!Tapjoy.IsConnected)
        {
            if (Time.time - _startTime > 3.0f)
            {
                break;
            }

            yield return null;
        }

        SeldevelAdsManager.Initialize();

        // Waits one more frame after starting ads before the scene switch.
        yield return null;
        SceneManager.LoadScene("Title");
    }

    private void InternalTapjoyOnConnectFailure()
    {
        // The first failure reconnects once and swaps handlers, so a later failure runs the retry
        // handler instead of reconnecting again.
        Tapjoy.Connect(TAPJOY_SDK_KEY);

        Tapjoy.OnConnectFailure -= this.InternalTapjoyOnConnectFailure;
        Tapjoy.OnConnectFailure += this.InternalTapjoyOnConnectFailureRetry;
    }

    private void InternalTapjoyOnConnectFailureRetry()
    {
        m_tapjoyConnected = true;
    }

    private void InternalTapjoyOnConnectSuccess()
    {
        m_tapjoyConnected = Tapjoy.IsConnected;
    }

    private void StateRoutine() { this.stateMachine.Routine(); }
}
