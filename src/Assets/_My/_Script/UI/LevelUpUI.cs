/*
 * Fills and animates the level-up panel. Setters write the new level, stats and gem rewards into
 * texts and switch between the default and weapon-unlock layouts and between double and triple
 * slots. PanelAnimationPlay fades and scales the panel in. When the tween ends it spawns one gem
 * effect per gained gem at the "RewardGems" child and only then sets canHidePanel. SetGainGems
 * must therefore be called before the animation finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelUpUI : ManagedPanel {
	/// <summary>
	/// False after initialization and during the intro animation; true once the reward gems have
	/// been spawned.
	/// </summary>
	public bool canHidePanel {
		get;
		set;
	}

	public Text m_level;

	[Space(5f)]
	public GameObject m_defaultLevelUp;
	public GameObject m_openWeaponLevelUp;
	public GameObject m_doubleSlot;
	public GameObject m_tripleSlot;

	public Text m_newHp;
	public Text m_newClaymoreDamage;
	public Text m_newFlameDamage;
	public Text m_levelupGems;
	public Text m_levelupWeaponOpenGems;
	public Text m_openWeapon;

	CanvasGroup m_canvasGroup;
	Transform m_transform;
	long m_gems = 0;

	void Awake() {
		m_canvasGroup = GetComponent <CanvasGroup>();
		m_transform = transform;
	}

	public override void OnDisabled ()
	{
		base.OnDisabled ();
	}
	
	public override void OnInitialize ()
	{
		base.OnInitialize ();

		canHidePanel = false;
	}
	
	public override void OnRecycled (ManagedGameObject prefab)
	{
		base.OnRecycled (prefab);
	}

	public void SetLevel(int level) {
		m_level.text = string.Format ("level {0}", level);
	}

	public void SetSlotInfo(float newHp, float newClaymoreDamage, float newFlameDamage, long levelUpGems) {
		m_newHp.text = string.Format ("{0}", newHp);
		// Both damage values are formatted through Util.ChangeMoney, while HP is printed
		// unchanged.
		m_newClaymoreDamage.text = string.Format ("{0}", Util.ChangeMoney(newClaymoreDamage.ToString()));
		m_newFlameDamage.text = string.Format ("{0}", Util.ChangeMoney(newFlameDamage.ToString()));

		m_levelupGems.text = string.Format("+{0}", levelUpGems);
		// The same reward goes into both layouts, so it shows whichever one ShowLevelUpUI selects.
		m_levelupWeaponOpenGems.text = string.Format ("+{0}", levelUpGems);
	}

	public void SetOpenWeaponText(Font font, int fontSize, string textInfo) {
		m_openWeapon.font = font;
		m_openWeapon.fontSize = fontSize;
		m_openWeapon.text = textInfo;
	}

	public void ShowTripleSlot(bool isTripleSlot) {
		m_doubleSlot.SetActive (!isTripleSlot);
		m_tripleSlot.SetActive (isTripleSlot);
	}

	public void ShowLevelUpUI(bool isOpenWeapon) {
		m_defaultLevelUp.SetActive (!isOpenWeapon);
		m_openWeaponLevelUp.SetActive (isOpenWeapon);
	}

	public override void PanelAnimationPlay ()
	{
		canHidePanel = false;

		// The panel starts transparent at half size; the two joined tweens bring it to full
		// opacity and full size together over 0.3s.
		m_canvasGroup.alpha = 0f;
		m_canvasGroup.transform.localScale = Vector3.one * 0.5f;

		Sequence sequence = DOTween.Sequence();
		sequence.OnStart(() => {
		});
		sequence.Append(m_canvasGroup.DOFade(1.0f, 0.3F).SetEase(Ease.Linear));
		sequence.Join (m_canvasGroup.transform.DOScale (1.0f, 0.3F).SetEase(Ease.InExpo));
		sequence.OnComplete (() => {
			// Gems always spawn from the default layout's "RewardGems" child, even when the
			// weapon-unlock layout is the one shown.
			GameObject gemsSpawnPointTrail = m_defaultLevelUp.transform.FindChild( "RewardGems" ).gameObject;
			Vector3 defaultGemsSpawnPoint = gemsSpawnPointTrail.transform.position;
			for( int i = 0; i < m_gems; ++i )	{
				// Each gem gets a random offset of up to 30 units on each axis; e.g. 5 gained gems
				// spawn 5 effects scattered around the point.
				GameGUIManager.ShowGemsEffect(defaultGemsSpawnPoint, new Vector2 (UnityEngine.Random.Range (-1.0f, 1.0f) * 30.0f, UnityEngine.Random.Range (-1.0f, 1.0f) * 30.0f), "UI Top", false);
			}
			canHidePanel = true;
		});
	}

	public void SetGainGems(long gems) {
		m_gems = gems;
	}
}
