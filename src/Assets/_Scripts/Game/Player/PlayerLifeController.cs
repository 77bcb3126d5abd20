/*
 * Turns enemy contact into player damage. When an Enemy-tagged collider carrying a
 * ZombieController enters the trigger, the zombie self-destructs and returns its damage, which is
 * passed on through onTakeDamage before the hit feedback runs.
 */
using UnityEngine;

public class PlayerLifeController : ManagedGameObject
{
    public UEventFloat onTakeDamage;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Enemy"))
        {
            ZombieController zombie = col.GetComponent<ZombieController>();
            if (zombie != null)
            {
                // Damage comes from the zombie's own SelfDestruct, so each zombie is consumed by
                // the hit that deals it.
                float damage = zombie.SelfDestruct ();
                if (this.onTakeDamage != null)
                    this.onTakeDamage.Invoke (damage);
                // The HP bar reads PlayerManager after onTakeDamage has run, so it shows whatever
                // the listeners changed; the calls after it are feedback only: a GUI flash, damage
                // text at the zombie's position, a screen effect and a camera shake.
                GameGUIManager.instance.ShowPlayerHp (PlayerManager.instance.currHp, PlayerManager.instance.maxHp);
                GameGUIManager.PlayerHit ();
                GameGUIManager.instance.TakePlayerHit (zombie.transform.position, damage);
                GameFXManager.RequestScreenDamageFX ();
                GameCameraController gameCameraController = ObjectPoolManager.GetManagedObject <GameCameraController>(0);
                gameCameraController.PlayerHitShakeEffect ();

                GameGUIManager.FlashPlayerHpBar (GameGUIManager.IsFlashPlayerHpBar ());
            }
        }
    }

	public override void OnInitialize()
	{

	}

	public override void OnDisabled()
	{

	}

	public override void OnRecycled(ManagedGameObject prefab)
	{

	}
}
