/*
 * Spawns pooled floating combat text as children of this object. OnInitialize caches one scene
 * prefab per text type, so it must run before any spawn call. Each spawn method places an instance
 * at the given position and sets its text. The damage and miss spawners return their instance so
 * the caller can adjust it further.
 */
using UnityEngine;

public class GameTextUI : ManagedGameObject {
	Transform m_transform = null;
	DamageTextController m_damagePrefab;
	BounceTextController m_bouncePrefab;
	MissTextController m_missPrefab;
	PlayerHitTextController m_playerHitPrefab;

	void Awake() {
		m_transform = transform;
	}

	public override void OnDisabled ()
	{
	}
	
	public override void OnInitialize ()
	{
		// These lookups fill the prefab fields that every spawn method passes to the pool.
		m_damagePrefab = ResourceManager.GetPrefabInScene<DamageTextController>();
		m_bouncePrefab = ResourceManager.GetPrefabInScene<BounceTextController>();
		m_missPrefab = ResourceManager.GetPrefabInScene<MissTextController>();
		m_playerHitPrefab = ResourceManager.GetPrefabInScene<PlayerHitTextController>();
	}
	
	public override void OnRecycled (ManagedGameObject prefab)
	{
	}

	public DamageTextController TakeDamage(Vector3 monsterPosition, float damage) {
		// The text is parented under m_transform, so it lives in this object's hierarchy at the
		// monster's position.
		DamageTextController damageText = ObjectPoolManager.Instantiate<DamageTextController> (m_damagePrefab, monsterPosition, Quaternion.identity, m_transform);
		damageText.SetDamageText(damage);
		return damageText;
	}

	public void TakeBounce(Vector3 monsterPosition, int bounceCount) {
		BounceTextController bounceText = ObjectPoolManager.Instantiate<BounceTextController> (m_bouncePrefab, monsterPosition, Quaternion.identity, m_transform);
		bounceText.SetBounceText(bounceCount);
	}

	public MissTextController TakeMiss(Vector3 monsterPosition, float damage = 0f) {
		MissTextController missText = ObjectPoolManager.Instantiate<MissTextController> (m_missPrefab, monsterPosition, Quaternion.identity, m_transform);
		missText.SetMissText("Miss");
		return missText;
	}

	public void PlayerHit(Vector3 monsterPosition, float hitDamage) {
		PlayerHitTextController hitText = ObjectPoolManager.Instantiate<PlayerHitTextController> (m_playerHitPrefab, monsterPosition, Quaternion.identity, m_transform);
		hitText.SetHitText(hitDamage);
	}
}
