/*
 * A pooled coin sprite that drifts upward for m_floatingTime, pauses for m_floatingWaitTime, then
 * flies at m_speed toward a scene object it finds by name, while a coroutine cycles its sprites.
 * On arrival it moves to the "UI Top" sorting layer and returns to the pool. When the pool
 * disables it, OnDisabled stops the coroutine and credits m_currencyValue through GameGUIManager.
 * Callers such as CurrencyUI set the spread, sorting layer, in-game flag and value right after
 * taking it from the pool. The in-game flag switches both its clock and its release delay to the
 * game's timing.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class CurrencyController : ManagedGameObject
{
    /// <summary>
    /// Frames for the looping sprite animation; a null or empty array leaves the sprite unchanged.
    /// </summary>
    public Sprite[] m_sprites;

    public ParticleSystem m_trail;                                              // Gold : 파티클이 Gold를 따라간다
    public string m_nameOfDestination;                                          // Gold : 파티클의 타깃(카운터 오브젝트)
    public float m_speed;                                                       // Gold : 파티클이 타깃으로 가는 속도
    public float m_floatingSpeed;                                               // Gold : 파티클이 살짝 떠오르는 속도
    public float m_floatingTime;                                                // Gold : 파티클이 살짝 떠오르는 시간
    public float m_floatingWaitTime;                                            // Gold : 파티클이 살짝 떠오른 후 대기 시간
    public float m_animationDuration;                                          // Gold : 파티클 애니메이션 시간

    #region Private Field

    private float m_currentTime;                                                // Gold : 경과 시간 체크용 변수
    private Transform m_trailDestination;                                       // Gold : 타깃
    private Transform m_transform;
    private SpriteRenderer m_spriteRenderer;
    private WaitForSeconds m_animationDurationWFS;
    private System.Collections.IEnumerator m_animationCoroutine;
    private int m_currentIndex;
    private bool m_arrived;

    private bool m_inGame;                                                      // Gem : gem 획득장소 ( Game Or Title ) 읽어서 게임중일때는 시간 조작
    /// <summary>
    /// Amount credited when the object is disabled. Initialize does not reset it, so SetValue must
    /// be called after each pool fetch.
    /// </summary>
    private long m_currencyValue;

    #endregion Private Field

    #region CommonMonoBehaviour

    void Awake()
    {
        m_transform = transform;
        m_spriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// The phase is chosen by total elapsed time. With a floating time of 0.3 and a wait of 0.2, t
    /// &lt; 0.3 rises, 0.3 ≤ t &lt; 0.5 holds still, and t ≥ 0.5 homes in on the target.
    /// </summary>
    void Update()
    {
        m_currentTime += InternalGetDeltaTime();                                       // Gold : 경과 시간 측정
        if (m_currentTime < m_floatingTime)                                     // Gold : 플로팅 단계
        {
            Vector2 pos = m_transform.position.XY();                            // Gold : 이펙트의 포지션
            Vector2 destPos = m_trailDestination.position.XY();                 // Gold : 타겟의 포지션
            Vector2 dir = (destPos - pos).normalized;                           // Gold : 타겟과의 방향

            // In this phase the coin moves straight up along world up at m_floatingSpeed units per
            // second.
            pos += m_floatingSpeed * InternalGetDeltaTime() * Vector2.up;                  // Gold : 타겟방향의 노멀라이즈 벡터와 속도 계산

            // The existing z is kept so the 2D movement never changes depth ordering.
            m_transform.position = new Vector3(pos.x, pos.y, m_transform.position.z);
        }
        else if (m_currentTime >= m_floatingTime && m_currentTime < (m_floatingTime + m_floatingWaitTime))
        {
            return;
        }
        else                                                                    // Gold : 도착지점 이동
        {
            // Once arrived, Update does nothing more while the pool release is pending, so the
            // final move and the layer change are not repeated.
            if (m_arrived)
                return;

            Vector2 pos = m_transform.position.XY();                            // Gold : 이펙트의 포지션
            Vector2 destPos = m_trailDestination.position.XY();                 // Gold : 타겟의 포지션
            Vector2 dir = (destPos - pos).normalized;                           // Gold : 타겟과의 방향

            Vector2 currPos = InternalGetDeltaTime() * m_speed * dir;                   // Gold : 타겟방향의 노멀라이즈 벡터와 속도 계산

            // Overshoot guard: if this frame's step is longer than the remaining distance, the
            // step becomes exactly the remaining offset. For example, with 0.3 units left and a
            // 0.5 step, the coin moves 0.3 and is marked arrived.
            if (Vector2.Distance(pos, destPos) < currPos.magnitude)
            { 
                currPos = destPos - pos;                                        // Gold : 이경우에만 발생, 타겟을 넘어섰다면, 마지막 위치는 무조건 타겟으로
                m_arrived = true;
            }

            pos += currPos;

            m_transform.position = new Vector3(pos.x, pos.y, m_transform.position.z);

            if (m_arrived)
            {
                // Draws the sprite and all trail renderers on the "UI Top" layer for the time left
                // before release.
                SetStartSortingLayerName("UI Top");
                InternalDestroy(0.2f);
            }
        }
    }

    #endregion CommonMonoBehaviour

    #region Inherited Public Method From ManagedGameObject

    /// <summary>
    /// Called when the pool disables the object. It stops the sprite loop, hides the trail, adds
    /// m_currencyValue via GameGUIManager, then refreshes the shown total from PlayerManager.
    /// </summary>
    public override void OnDisabled()
    {
        if (!Util.IsNull(m_animationCoroutine))
        {
            StopCoroutine(m_animationCoroutine);
            m_animationCoroutine = null;
        }

        m_trail.gameObject.SetActive(false);
        Singleton<GameGUIManager>.instance.GainCurrency(m_currencyValue);
        Singleton<GameGUIManager>.instance.ShowPlayerCurrency(Singleton<PlayerManager>.instance.currency);
    }

    public override void OnInitialize()
    {
        Initialize();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        Initialize();
    }

    #endregion Inherited Public Method From ManagedGameObject

    #region Public Method

    public void ApplySpreadPosition(Vector2 spreadVector)
    {
        Vector2 pos = m_transform.position.XY();
        pos += spreadVector;

        m_transform.position = new Vector3(pos.x, pos.y, m_transform.position.z);
    }

    /// <summary>
    /// Applies the layer to the sprite and to every Renderer under the trail. If the sprite
    /// renderer is missing, nothing changes, including the trail.
    /// </summary>
    public void SetStartSortingLayerName(string sortingLayerName)
    {
        if (!Util.IsNull(m_spriteRenderer))
        {
            m_spriteRenderer.sortingLayerName = sortingLayerName;

            Renderer[] trailRenderers = m_trail.GetComponentsInChildren<Renderer>();
            if (trailRenderers != null && trailRenderers.Length != 0)
            {
                foreach (Renderer trailRenderer in trailRenderers)
                    trailRenderer.sortingLayerName = sortingLayerName;
            }
        }
    }

    /// <summary>
    /// 게임중에 사용해야 할 Currency일 경우 flag를 true로 설정해야 합니다.
    /// </summary>
    public void SetFlagIsInGame(bool flag)
    {
        m_inGame = flag;
    }

    public void SetValue(long value)
    {
        m_currencyValue = value;
    }

    #endregion Public Method

    #region Private Method

    /// <summary>
    /// Shared by first use and reuse. If no object named m_nameOfDestination exists, it returns
    /// early and leaves the trail, timer, flags and animation as they were.
    /// </summary>
    private void Initialize()
    {
        GameObject go = GameObject.Find(m_nameOfDestination);
        if (Util.IsNull(go))
            return;

        m_trailDestination = go.transform;

        m_trail.gameObject.SetActive(true);

        m_currentTime = 0;
        m_animationDurationWFS = new WaitForSeconds(m_animationDuration);
        // The enumerator is stored so OnDisabled can stop exactly this coroutine.
        m_animationCoroutine = CoroutSpriteAnimation();
        StartCoroutine(m_animationCoroutine);
        m_currentIndex = 0;
        m_arrived = false;
    }

    private System.Collections.IEnumerator CoroutSpriteAnimation()
    {
        while (true)
        {
            // Advances the index before showing a frame, wraps it with modulo over the array
            // length, then waits m_animationDuration before the next frame.
            ++m_currentIndex;

            if (!Util.IsNull(m_sprites) && m_sprites.Length != 0)
            {
                m_currentIndex %= m_sprites.Length;
                m_spriteRenderer.sprite = m_sprites[m_currentIndex];
            }

            yield return m_animationDurationWFS;
        }
    }

    /// <summary>
    /// In game, release waits 0.2 s; outside the game, the object goes back to the pool at once.
    /// </summary>
    private void InternalDestroy(float time)
    {
        if (m_inGame)
            ObjectPoolManager.Destroy<CurrencyController>(this, 0.2f);
        else
            ObjectPoolManager.Destroy<CurrencyController>(this);
    }

    /// <summary>
    /// In game, the clock comes from GameManager.GetDeltaTime, so coins follow the game's own time.
    /// Otherwise they use Unity's smoothed frame time.
    /// </summary>
    private float InternalGetDeltaTime()
    {
        if (m_inGame)
            return GameManager.GetDeltaTime();
        else
            return Time.smoothDeltaTime;
    }

    #endregion Private Method
}
