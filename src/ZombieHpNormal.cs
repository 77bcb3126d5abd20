/*
 * Keeps a zombie's HP on its HP bar and scales the assigned max HP by a correction factor. Each
 * hit lowers the bar, shakes the camera, shows damage text and can switch a standard look to its
 * damaged state.
 */
using UnityEngine;

public class ZombieHpNormal : ZombieHpBase 
{
	public float hpCorrection{ get; private set; }
	public override float maxHp
	{ 
		get
		{
			return this.m_owner.m_hpUI.maxAmount;
		}
			
		set
		{
			// With hpCorrection 1.5, assigning 100 stores 150 on the bar, and originalHp divides
			// it back to 100.
			this.m_owner.m_hpUI.maxAmount = value * hpCorrection;
		}
	}

	public override float originalHp
	{
		get
		{
			return this.m_owner.maxHp / hpCorrection;
		}
	}

	private DamageTextController m_damageTextController;

	private bool m_died;

	public ZombieHpNormal(ZombieController owner, float hpCorrection) : base(owner)
	{
		this.hpCorrection = hpCorrection;
		m_damageTextController = null;
	}

	public override void Operation()
	{
		this.m_died = false;
	}

	public override void DisMantle()
	{
		// Set on teardown so that hits arriving after DisMantle no longer change the look.
		this.m_died = true;
	}

	public override void TakeDamage(float damage)
	{
		this.m_owner.m_hpUI.currAmount -= damage;
		GameCameraController gameCameraController = ObjectPoolManager.GetManagedObject<GameCameraController>(0);
		gameCameraController.CameraShakeEffect();

		// A new damage text is spawned only when none is active, so quick hits share one text.
		if (Util.IsNull(m_damageTextController) || (!Util.IsNull(m_damageTextController) && !m_damageTextController.ActiveSelf)) {
			m_damageTextController = GameGUIManager.TakeDamage(m_owner.transform.position, damage);
		}

		if(!m_died)
		{
			var lookComponent = this.m_owner.GetZombieComponent<ZombieLookBase>();
			if(!Util.IsNull(lookComponent))
			{
				var standardLook = lookComponent as ZombieLookStandard;
				if(!Util.IsNull(standardLook))
				{
					if(!standardLook.AlreadyDamaged() && standardLook.IsDamaged(m_owner.m_hpUI.fillValue))
					{
						standardLook.Damaged();
					}
				}
			}
		}
	}
}
