/*
 * Pooled sprite flipbook. Initialize or reuse shows the renderer and restarts a coroutine that
 * displays each entry of m_sprites in order. It waits m_duration seconds per frame, then returns
 * itself to the pool. When the pool disables it, the coroutine stops, the object is detached and
 * the renderer is hidden. SetRandomPosition moves it to one of several preset local offsets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SeldevelSlimeBulletHoleSpritesFX : ManagedGameObject
{
    public SpriteRenderer m_renderer = null;
    public Sprite[] m_sprites = null;
    public Vector2[] m_positions = null;
    public float m_duration = 0.0f;

    Coroutine m_coroutineAnimation = null;
    WaitForSeconds m_delay = null;
    int m_currSpriteIndex = 0;

    void Awake()
    {
    }

    #region 오버라이드
    public override void OnInitialize()
    {
        Initialize();
    }
    public override void OnRecycled(ManagedGameObject prefab)
    {
        Initialize();
    }
    public override void OnDisabled()
    {
        Disabled();
    }
    #endregion

    #region 생성 후 초기화
    private void Initialize()
    {
        // m_duration is the delay per frame, not the total. Four sprites at 0.1 run about 0.4
        // seconds before the return.
        m_delay = new WaitForSeconds(m_duration);
        m_currSpriteIndex = 0;
        m_renderer.enabled = true;
        
        // Stops a still-running animation, so reuse never drives two coroutines on one renderer.
        if (Util.IsNull(m_coroutineAnimation) == false)
        {
            StopCoroutine(m_coroutineAnimation);
            m_coroutineAnimation = null;
        }

        m_coroutineAnimation = StartCoroutine(SpriteAnimation());
    }
    public void SetRandomPosition()
    {
        // The integer Random.Range excludes its upper bound, so every index is valid, but
        // m_positions must not be empty.
        var index = Random.Range(0, m_positions.Length);
        var pos = m_positions[index];
        transform.localPosition = new Vector3(pos.x, pos.y);
    }
    #endregion


    #region 애니메이션
    private IEnumerator SpriteAnimation()
    {
        m_currSpriteIndex = 0;

        while (Util.IsNull(m_renderer) == false &&
                Util.IsNull(m_sprites) == false &&
                m_currSpriteIndex < m_sprites.Length)
        {
            if (Util.IsNull(m_renderer) == false)
            {
                m_renderer.sprite = m_sprites[m_currSpriteIndex];
                m_currSpriteIndex++;
            }

            yield return m_delay;
        }

        // Reached after the last frame, or at once if the renderer or sprites are null. The pool
        // then calls OnDisabled, which stops this coroutine.
        ObjectPoolManager.Destroy(this);
    }
    #endregion

    #region 풀 컨트롤
    void Disabled()
    {
        if (Util.IsNull(m_coroutineAnimation) == false)
        {
            StopCoroutine(m_coroutineAnimation);
            m_coroutineAnimation = null;
        }

        this.transform.SetParent(null);
        m_renderer.enabled = false;
    }
    #endregion
}
