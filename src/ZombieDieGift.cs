/*
 * Handles how a gift zombie dies. A normal kill pays the fixed gift currency instead of the
 * owner's currency, shows one gem effect per gift gem and counts the kill. It then plays the gift
 * burst and returns the zombie to the pool, while a self-destruct skips all rewards and returns
 * its configured damage.
 */
using UnityEngine;

public class ZombieDieGift : ZombieDieBase
{
	private float m_selfDestructDamage = 0.0f;

	private SeldevelExploGiftParticle m_exploGiftParticle;

	private int m_giftCurrency;
	private int m_giftGems;

	private SeldevelGiftIdleFX m_idleGiftFXPrefab;
	private SeldevelGiftIdleFX m_idleGiftFX;

	public ZombieDieGift(ZombieController owner, float selfDestructDamage, int giftCurrency, int giftGems) : base(owner)
	{
		m_selfDestructDamage = selfDestructDamage;
		m_giftCurrency = giftCurrency;
		m_giftGems = giftGems;
	}

	public override void Operation()
	{
		m_exploGiftParticle = ResourceManager.GetPrefabInCommon<SeldevelExploGiftParticle>();

		m_idleGiftFXPrefab = ResourceManager.GetPrefabInCommon<SeldevelGiftIdleFX>();
		m_idleGiftFX = ObjectPoolManager.Instantiate<SeldevelGiftIdleFX>(m_idleGiftFXPrefab, m_owner.transform.position, m_owner.transform);
	}

	public override void DisMantle()
	{
		m_exploGiftParticle = null;
	}

	public override void Die()
	{
		SoundManager.PlayEffectZombieDeath();

		if (!TutorialSystemManager.IsGenerated())
		{
			PlayerManager.instance.acquiredCurrency += m_giftCurrency;

			GameGUIManager.instance.GainExperience(1);
			GameGUIManager.ShowCurrencyEffect(m_owner.transform.position, Vector2.zero, "Screen", true, m_giftCurrency);
			// One effect per gem: giftGems 3 shows three gem effects, and 0 or less shows none.
			for (int i = 0; i < m_giftGems; ++i)
				GameGUIManager.ShowGemsEffect(m_owner.transform.position, Vector2.zero, "Screen", true);
			GameGUIManager.instance.ShowPlayerLevel(PlayerManager.instance.level);
			GameGUIManager.instance.ShowPlayerExp(PlayerManager.instance.currExp, PlayerManager.instance.reqExp);

			int killZombieCount = DataManager.GetKillZombieCount();
			DataManager.SetKillZombieCount(killZombieCount + 1);
		}//End section - GameMode
		
		InternalGiftParticle ();
		InternalDie ();
	}

	public override float SelfDestruct()
	{
		InternalGiftParticle ();
		InternalDie ();

		return m_selfDestructDamage;
	}

	private void InternalGiftParticle()
	{
		ObjectPoolManager.Instantiate<SeldevelExploGiftParticle>(m_exploGiftParticle, m_owner.transform.position, null);
	}

	private void InternalDie()
	{
		// The idle effect was parented to the owner in Operation, so it goes back to its pool
		// before the owner does.
		if (!Util.IsNull(m_idleGiftFX))
		{
			ObjectPoolManager.Destroy<SeldevelGiftIdleFX>(m_idleGiftFX);
		}

		ObjectPoolManager.Destroy<ZombieController>(m_owner);
	}
}
