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
		m_damagePrefab = ResourceManager.GetPrefabInScene<DamageTextController>();
		m_bouncePrefab = ResourceManager.GetPrefabInScene<BounceTextController>();
		m_missPrefab = ResourceManager.GetPrefabInScene<MissTextController>();
		m_playerHitPrefab = ResourceManager.GetPrefabInScene<PlayerHitTextController>();
	}
	
	public override void OnRecycled (ManagedGameObject prefab)
	{
	}

	public DamageTextController TakeDamage(Vector3 montserPosition, float damage) {
		DamageTextController damageText = ObjectPoolManager.Instantiate<DamageTextController> (m_damagePrefab, montserPosition, Quaternion.identity, m_transform);
		damageText.SetDamageText(damage);
		return damageText;
	}

	public void TakeBounce(Vector3 montserPosition, int bounceCount) {
		BounceTextController bounceText = ObjectPoolManager.Instantiate<BounceTextController> (m_bouncePrefab, montserPosition, Quaternion.identity, m_transform);
		bounceText.SetBounceText(bounceCount);
	}

	public MissTextController TakeMiss(Vector3 montserPosition, float damage = 0f) {
		MissTextController missText = ObjectPoolManager.Instantiate<MissTextController> (m_missPrefab, montserPosition, Quaternion.identity, m_transform);
		missText.SetMiessText("Miss");
		return missText;
	}

	public void PlayerHit(Vector3 montserPosition, float hitDamage) {
		PlayerHitTextController hitText = ObjectPoolManager.Instantiate<PlayerHitTextController> (m_playerHitPrefab, montserPosition, Quaternion.identity, m_transform);
		hitText.SetHitText(hitDamage);
	}
}
