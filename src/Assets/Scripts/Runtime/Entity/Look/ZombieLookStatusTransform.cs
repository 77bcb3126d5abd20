/*
 * Plays a zombie's sprite animation for status rows, letting callers switch to another status
 * through a timed transition or hold a status indefinitely. Sprites form rows of
 * Constants.ZOMBIE_SPRITES_COUNT frames per status, indexed by status times the count plus frame.
 * TransformState and InfiniteMaintainState each stop the coroutine stored in
 * m_currAnimationCoroutine before starting their own on the owner, so only one of them animates at
 * a time, and DisMantle stops whichever is active. Frames in normal play wait the not-transforming
 * duration, and frames of a transition wait the transforming duration.
 */
using Eppy;
using System.Collections;
using UnityEngine;


/// <summary>
/// ゾンビの形態変化するゾンビの外見を作成するクラス
/// </summary>
public class ZombieLookStatusTransform : ZombieLookBase
{
    private IEnumerator m_animationCoroutine;
    private SpriteRenderer m_spriteRenderer;

    public Sprite[] sprites { get; set; }

    private WaitForSeconds m_transformingWFS;
    private WaitForSeconds m_notTransformingWFS;

    private Coroutine m_currAnimationCoroutine;


    private float m_transformingDuration;
    private float m_notTransformingDuration;
    private int m_statusIndex;
    private int m_currentIndex;
    private bool m_waitingLastIndexForNextAnimation;
    private bool m_transforming;
    private bool m_currAnimationState;

    public ZombieLookStatusTransform(ZombieController owner, float transformingDuration, float notTransformingDuration, Tuple<Sprite[], Tuple<ManagedFXGameObject, ManagedFXGameObject>> zombieLook)
        : base(owner)
    {
        m_transformingDuration = transformingDuration;
        m_transformingWFS = new WaitForSeconds(m_transformingDuration);
        m_notTransformingDuration = notTransformingDuration;
        m_notTransformingWFS = new WaitForSeconds(m_notTransformingDuration);

        m_statusIndex = 0;
        m_currentIndex = Random.Range(0, Constants.ZOMBIE_SPRITES_COUNT);
        this.sprites = zombieLook.Item1;
        m_spriteRenderer = m_owner.m_renderer;
        m_spriteRenderer.sprite = sprites[m_statusIndex * Constants.ZOMBIE_SPRITES_COUNT + m_currentIndex];
    }

    public override void Operation()
    {
        // Only clears the handle; no animation runs until TransformState or InfiniteMaintainState
        // is called.
        m_currAnimationCoroutine = null;
    }

    public override void DisMantle()
    {
        if (!Util.IsNull(m_currAnimationCoroutine))
        {
            m_owner.StopCoroutine(m_currAnimationCoroutine);
            m_currAnimationCoroutine = null;
        }

    }
    public float TransformState(int statusIndex)
    {
        if (!Util.IsNull(m_currAnimationCoroutine))
        {
            m_owner.StopCoroutine(m_currAnimationCoroutine);
            m_currAnimationCoroutine = null;
        }


        // The return value is the estimated time until the transition coroutine finishes.
        float _predictTime = 0f;
        // Example: at frame 3 the coroutine first finishes frames 3 through the count minus one of
        // the current status at the slow interval, so the estimate is notTransformingDuration ×
        // (count − 3) plus transformingDuration × count.
        if (m_currentIndex < 7)
        {
            _predictTime = m_notTransformingDuration * (Constants.ZOMBIE_SPRITES_COUNT - m_currentIndex) + m_transformingDuration * Constants.ZOMBIE_SPRITES_COUNT;
            m_currAnimationCoroutine = m_owner.StartCoroutine(CoroutineToTransform(statusIndex));
        }
        else
        {
            // At frame 7 or later the rest of the current row is skipped and the new status plays
            // from frame 0, so only the transition row is counted.
            _predictTime = m_transformingDuration * Constants.ZOMBIE_SPRITES_COUNT;
            m_currentIndex = 0;
            m_currAnimationCoroutine = m_owner.StartCoroutine(CoroutineToTransform(statusIndex, true));
        }


        return _predictTime;
    }

    public void InfiniteMaintainState(int stateIndex)
    {
        if (!Util.IsNull(m_currAnimationCoroutine))
        {
            m_owner.StopCoroutine(m_currAnimationCoroutine);
            m_currAnimationCoroutine = null;
        }


        m_currAnimationCoroutine = m_owner.StartCoroutine(CoroutineInfiniteMaintain(stateIndex));

        // StartCoroutine runs the new coroutine only up to its first yield null, so this wrap
        // happens before the coroutine reads the index; a transition stopped right after its
        // increment can leave the index equal to the count, which would point past the row.
        m_currentIndex %= Constants.ZOMBIE_SPRITES_COUNT;
    }

    private IEnumerator CoroutineInfiniteMaintain(int stateIndex)
    {
        // The one-frame wait delays the status change and the first drawn sprite until the next
        // frame.
        yield return null;

        // The stored status is replaced here, so later TransformState calls continue from this
        // row.
        m_statusIndex = stateIndex;

        while (true)
        {
            if (!Util.IsNull(sprites))
            {
                // Unlike the standard look, this draws the current frame before advancing it.
                m_spriteRenderer.sprite = sprites[m_statusIndex * Constants.ZOMBIE_SPRITES_COUNT + m_currentIndex];
            }

            m_currentIndex++;
            m_currentIndex %= Constants.ZOMBIE_SPRITES_COUNT;

            yield return m_notTransformingWFS;
        }
    }

    private IEnumerator CoroutineToTransform(int statusIndex, bool skip = false)
    {
        yield return null;

        if (!skip)
        {
            while (m_currentIndex < Constants.ZOMBIE_SPRITES_COUNT)
            {
                if (!Util.IsNull(sprites))
                {
                    m_spriteRenderer.sprite = sprites[m_statusIndex * Constants.ZOMBIE_SPRITES_COUNT + m_currentIndex];
                }
                m_currentIndex++;
                yield return m_notTransformingWFS;
            }
        }

        // The transition row always starts at frame 0, wherever the current row ended.
        m_currentIndex = 0;
        m_statusIndex = statusIndex;
        while (m_currentIndex < Constants.ZOMBIE_SPRITES_COUNT)
        {
            if (!Util.IsNull(sprites))
            {
                m_spriteRenderer.sprite = sprites[m_statusIndex * Constants.ZOMBIE_SPRITES_COUNT + m_currentIndex];
            }
            m_currentIndex++;
            yield return m_transformingWFS;
        }

        // Leaves the last transition sprite on screen and the index at 0. The coroutine then ends
        // while m_currAnimationCoroutine still holds its handle, and nothing animates until
        // another call.
        m_currentIndex = 0;
    }

}
