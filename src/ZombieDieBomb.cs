/*
 * Handles how a bomb zombie dies. A normal kill plays a sound, grants rewards outside the
 * tutorial, damages nearby enemies and returns the zombie to the pool. A self-destruct only shows
 * the blast, returns the zombie and hands back its configured damage.
 */
using UnityEngine;

public class ZombieDieBomb : ZombieDieBase
{
	private float m_selfDestructDamage = 0.0f;

	private float m_exploRadius = 0.0f;
	private float m_exploDamage;

	private SeldevelExploBombParticle m_exploBombParticle;

	private SeldevelBombIdleFX m_idleBombFXPrefab;
	private SeldevelBombIdleFX m_idleBombFX;

	public ZombieDieBomb(ZombieController owner, float selfDestructDamage) : base(owner)
	{
		m_selfDestructDamage = selfDestructDamage;

		m_exploRadius = 84.0f;
	}

	public override void Operation()
	{
		// Operation fills the prefab and damage used later, so it has to run before Die or
		// SelfDestruct.
		m_exploBombParticle = ResourceManager.GetPrefabInCommon<SeldevelExploBombParticle>();

		// Each neighbour takes this zombie's max HP: a bomb with maxHp 50 deals 50 to every enemy
		// in range.
		m_exploDamage = m_owner.GetZombieComponent<ZombieHpBase>().maxHp;

		m_idleBombFXPrefab = ResourceManager.GetPrefabInCommon<SeldevelBombIdleFX>();
		m_idleBombFX = ObjectPoolManager.Instantiate<SeldevelBombIdleFX>(m_idleBombFXPrefab, m_owner.transform.position, m_owner.transform);
	}

	public override void DisMantle()
	{
		m_exploBombParticle = null;
	}

	public override float SelfDestruct()
	{
		InternalExplodeParticle ();
		InternalDie ();

		return m_selfDestructDamage;
	}

	public override void Die()
	{
		SoundManager.PlayEffectZombieBomb();

		if (!TutorialSystemManager.IsGenerated())
		{
			PlayerManager.instance.acquiredCurrency += m_owner.currency;
			GameGUIManager.ShowCurrencyEffect(m_owner.transform.position, Vector2.zero, "Screen", true, m_owner.currency);

			GameGUIManager.instance.GainExperience(1);
			GameGUIManager.instance.ShowPlayerLevel(PlayerManager.instance.level);
			GameGUIManager.instance.ShowPlayerExp(PlayerManager.instance.currExp, PlayerManager.instance.reqExp);

			int killZombieCount = DataManager.GetKillZombieCount();
			DataManager.SetKillZombieCount(killZombieCount + 1);
		}//End section - GameMode
	
		// The explosion runs before InternalDie, so it reads the owner's position before the owner
		// is returned to the pool.
		InternalExplode ();
		InternalDie ();
	}

	private void InternalExplode()
	{
		InternalExplodeLogic ();
		InternalExplodeParticle ();
	}
		
	private void InternalExplodeLogic()
	{
		// Only colliders on the zombie layer within 84 units of the owner are gathered.
		var targets = Physics2D.OverlapCircleAll(m_owner.transform.position.XY(), m_exploRadius, Layers.ZOMBIEMask);

		if (targets != null && targets.Length != 0)
		{
			foreach (var target in targets)
			{
				// Only colliders tagged Enemy count, and the bomb's own object is skipped so it
				// does not damage itself.
				if (target.CompareTag("Enemy") && !m_owner.gameObject.Equals(target.gameObject))
				{
					target.GetComponent<TakableDamage>().TakeDamage(m_exploDamage);
				}
			}
		}
	}

	private void InternalExplodeParticle()
	{
		ObjectPoolManager.Instantiate<SeldevelExploBombParticle>(m_exploBombParticle, m_owner.transform.position, null);
	}

	private void InternalDie()
	{
		if (!Util.IsNull(m_idleBombFX))
		{
			ObjectPoolManager.Destroy<SeldevelBombIdleFX>(m_idleBombFX);
		}

		ObjectPoolManager.Destroy<ZombieController>(m_owner);
	}
}
