/*
 * Animates a zombie's sprite by cycling through a row of frames on the owner's renderer, and moves
 * to the next row each time the zombie is damaged. The sprite array is laid out as rows of
 * Constants.ZOMBIE_SPRITES_COUNT frames, one row per damage stage, indexed by damage stage times
 * that count plus frame. Operation starts the looping coroutine on the owner. Damaged bumps the
 * stage, which the loop picks up on its next tick, and it spawns a body-part effect unless
 * DisMantle has cleared the effect pair.
 */
using Eppy;
using System.Collections;
using UnityEngine;

/// <summary>
/// 左右的タイプのゾンビの外見を作成するクラス
/// </summary>
public class ZombieLookStandard : ZombieLookBase
{
	private Tuple<ManagedFXGameObject, ManagedFXGameObject> m_exploBodyPartsTuple;

	private WaitForSeconds m_animationWaitTimeWFS;
	private IEnumerator m_animationCoroutine;
	private SpriteRenderer m_spriteRenderer;

	public Sprite[] sprites { get; set; }

	private float m_percentage;
	private int m_currentIndex;
	public int m_damagedIndex;

	public ZombieLookStandard(ZombieController owner, float percentage, float duration, Tuple<Sprite[], Tuple<ManagedFXGameObject, ManagedFXGameObject>> zombieLook)
		: base(owner)
	{
		m_percentage = percentage;
		m_animationWaitTimeWFS = new WaitForSeconds(duration);

		m_damagedIndex = 0;
		// Random.Range with ints excludes the upper bound, so the starting frame is between 0 and
		// the count minus one.
		m_currentIndex = Random.Range(0, Constants.ZOMBIE_SPRITES_COUNT);
		this.sprites = zombieLook.Item1;
		m_exploBodyPartsTuple = zombieLook.Item2;
		m_spriteRenderer = m_owner.m_renderer;
		// Example: at stage 0 and frame 2 the index is 2; at stage 1 and frame 2 it is the count
		// plus 2.
		m_spriteRenderer.sprite = sprites[m_damagedIndex * Constants.ZOMBIE_SPRITES_COUNT + m_currentIndex];
	}

	/// <summary>
	/// coroutineコールさせる
	/// </summary>
	public override void Operation()
	{
		m_animationCoroutine = Animation();
		m_owner.StartCoroutine(m_animationCoroutine);
	}

	public override void DisMantle()
	{
		m_exploBodyPartsTuple = null;
    }

	/// <summary>
	/// 引数値で今の体力より小さければtrue
	/// </summary>
	/// <param name="percentage"></param>
	/// <returns></returns>
	public bool IsDamaged(float percentage)
	{
		// True when the stored threshold is at least the given value, e.g. a threshold of 0.5 with
		// 0.4 passed in gives true.
		return m_percentage >= percentage;
	}

	public bool AlreadyDamaged()
	{
		return m_damagedIndex != 0;
	}

	/// <summary>
	/// ダメージをもらったら、スプライトを変更する
	/// </summary>
	public void Damaged()
	{
		m_damagedIndex++;

		// After DisMantle the pair is null, so damage still advances the sprite row but spawns no
		// effect.
		if (!Util.IsNull(m_exploBodyPartsTuple))
		{
			// Size factor 3 uses the second effect of the pair, and every other size uses the
			// first.
			if (m_owner.GetSizeFactor() != 3)
			{
				ObjectPoolManager.Instantiate<ManagedFXGameObject>(m_exploBodyPartsTuple.Item1, m_owner.transform.position);
			}
			else if (m_owner.GetSizeFactor() == 3)
			{
				ObjectPoolManager.Instantiate<ManagedFXGameObject>(m_exploBodyPartsTuple.Item2, m_owner.transform.position);
			}
		}
	}

	private IEnumerator Animation()
	{
		while (true)
		{
			// The frame advances before drawing, so the first tick shows the frame after the
			// random start; the modulo wraps the last frame back to 0.
			m_currentIndex++;
			m_currentIndex %= Constants.ZOMBIE_SPRITES_COUNT;

			if (sprites != null)
			{
				m_spriteRenderer.sprite = sprites[m_damagedIndex * Constants.ZOMBIE_SPRITES_COUNT + m_currentIndex];
			}

			yield return m_animationWaitTimeWFS;
		}
	}
}
