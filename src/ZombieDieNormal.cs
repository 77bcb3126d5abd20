/*
 * Handles a zombie's death. Operation picks a death particle prefab by the owner's size factor.
 * Die grants currency, experience and a kill count unless the tutorial system is generated, and
 * then, like SelfDestruct, spawns that particle and destroys the owner through ObjectPoolManager.
 * SelfDestruct grants nothing and returns the damage given at construction. No particle spawns
 * before Operation runs or after DisMantle.
 */
using UnityEngine;

public class ZombieDieNormal : ZombieDieBase
{
	private ManagedFXGameObject m_deathParticle;

	private float m_selfDestructDamage = 0.0f;

	public ZombieDieNormal(ZombieController owner, float selfDestructDamage) : base(owner)
	{
		m_selfDestructDamage = selfDestructDamage;
	}

	public override void Operation()
	{
		// Size factor 3 selects the boss particle type; every other factor, 2 included, uses the
		// regular one.
		if (this.m_owner.GetSizeFactor() == 3)
		{
			this.m_deathParticle = ResourceManager.GetPrefabInCommon<SeldevelExploBossDeathParticle>();
		}
		else
		{
			this.m_deathParticle = ResourceManager.GetPrefabInCommon<SeldevelExploDeathParticle>();
		}
	}

	public override void DisMantle()
	{
		this.m_deathParticle = null;
	}

	public override void Die()
	{
		SoundManager.PlayEffectZombieDeath();

		// Rewards, experience and the kill counter are all skipped while the tutorial system
		// exists.
		if (!TutorialSystemManager.IsGenerated())
		{
			// Factor 3 pays the owner's currency ten times and factor 2 four times, each pop-up
			// offset randomly by up to 200 units per axis; currency 5 at factor 3 adds 50.
			if (this.m_owner.GetSizeFactor() == 3)
			{
				for (int i = 0; i < 10; ++i)
				{
					PlayerManager.instance.acquiredCurrency += this.m_owner.currency;
					GameGUIManager.ShowCurrencyEffect(this.m_owner.transform.position, new Vector2(Random.Range(-1f, 1f) * 200f, Random.Range(-1f, 1f) * 200f), "Screen", true, this.m_owner.currency);
				}
			}
			else if (this.m_owner.GetSizeFactor() == 2)
			{
				for (int i = 0; i < 4; ++i)
				{
					PlayerManager.instance.acquiredCurrency += this.m_owner.currency;
					GameGUIManager.ShowCurrencyEffect(this.m_owner.transform.position, new Vector2(Random.Range(-1f, 1f) * 200f, Random.Range(-1f, 1f) * 200f), "Screen", true, this.m_owner.currency);
				}
			}
			else
			{
				PlayerManager.instance.acquiredCurrency += this.m_owner.currency;
				GameGUIManager.ShowCurrencyEffect(this.m_owner.transform.position, Vector2.zero, "Screen", true, this.m_owner.currency);
			}

			GameGUIManager.instance.GainExperience(1);
			GameGUIManager.instance.ShowPlayerLevel(PlayerManager.instance.level);
			GameGUIManager.instance.ShowPlayerExp(PlayerManager.instance.currExp, PlayerManager.instance.reqExp);

			// Reads the stored kill count and writes it back plus one.
			int killZombieCount = DataManager.GetKillZombieCount();
			DataManager.SetKillZombieCount(killZombieCount + 1);
		}

		// The particle is spawned first, while the owner's position can still be read, then the
		// owner is destroyed.
		InternalDieParticle();
		InternalDie();
	}

	public override float SelfDestruct()
	{
		InternalDieParticle();
		InternalDie();

		// The caller receives the configured damage; no currency or experience is granted on this
		// path.
		return m_selfDestructDamage;
	}

	private void InternalDieParticle()
	{
		// Null until Operation runs or after DisMantle, so no particle appears then.
		if (this.m_deathParticle != null)
		{
			if (this.m_owner.GetSizeFactor() == 3)
			{
				ObjectPoolManager.Instantiate<SeldevelExploBossDeathParticle>(this.m_deathParticle, this.m_owner.transform.position, null);
			}
			else
			{
				ObjectPoolManager.Instantiate<SeldevelExploDeathParticle>(this.m_deathParticle, this.m_owner.transform.position, null);
			}
		}
	}

	private void InternalDie()
	{
		ObjectPoolManager.Destroy<ZombieController>(this.m_owner);
	}
}
