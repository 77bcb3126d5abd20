/*
 * Flies a gem sprite to a named destination object and credits the gem's value when the gem is
 * released. After Initialize finds the destination, Update drifts the gem upward for
 * m_floatingTime and then holds it for m_floatingWaitTime. It then moves the gem toward the
 * destination at m_speed until it lands, raises its sorting layer and returns it to the pool.
 * Meanwhile a coroutine cycles the sprite frames. OnDisabled stops that coroutine and adds
 * m_gemsValue to the player's gems.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GemsController : ManagedGameObject {
	public Sprite[] m_sprites = null;
	public ParticleSystem m_trail;
	public string m_nameOfDestination;

	public float m_speed;
	public float m_floatingSpeed;
	public float m_floatingTime;
	public float m_floatingWaitTime;
	public float m_animationDuration;
	/// <summary>
	/// Seconds since Initialize, compared against the float and wait times to pick the current
	/// phase.
	/// </summary>
	float m_currentTime = 0f;

	Transform m_gemsTrailDestination = null;
	Transform m_transform = null;

	SpriteRenderer m_spriteRenderer = null;
	WaitForSeconds m_animationDurationWFS = null;
	IEnumerator m_animationCoroutine = null;
	int m_currentIndex;

	/// <summary>
	/// Set once the gem reaches the destination, so later frames stop moving it.
	/// </summary>
	bool m_arrived = false;
	bool m_inGame = false;
	long m_gemsValue = 0;

	void Awake() {
		m_transform = transform;
		m_spriteRenderer = GetComponent <SpriteRenderer>();
	}

	void Update() {
		m_currentTime += InternalGetDeltaTime ();

		if (m_currentTime >= m_floatingTime)	{
			if (m_currentTime >= m_floatingTime + m_floatingWaitTime) {

				if (m_arrived) {
				} else {
					Vector2 currentPositionXY = m_transform.position.XY ();
					Vector2 toPositionXY = m_gemsTrailDestination.position.XY ();
					Vector2 dirXY = (toPositionXY - currentPositionXY).normalized;

					// The step length is delta time times speed; e.g. speed 600 at 0.016s gives a
					// step of 9.6 units.
					Vector2 distance = InternalGetDeltaTime() * m_speed * dirXY;
					// When the remaining distance is shorter than this frame's step, the step is
					// clamped so the gem lands exactly on the target instead of overshooting it.
					if (Vector2.Distance (currentPositionXY, toPositionXY) < distance.magnitude) {
						distance = toPositionXY - currentPositionXY;
						m_arrived = true;
					}

					currentPositionXY += distance;
					m_transform.position = new Vector3 (currentPositionXY.x, currentPositionXY.y, m_transform.position.z);

					if (m_arrived)	{
						// On arrival the gem and its trail are moved to the "UI Top" layer, and
						// then the gem is released.
						SetStartSortingLayerName ("UI Top");
						InternalDestroy (0.2f);
					}
				}
			}
		} else {
			Vector2 currentPositionXY = m_transform.position.XY ();
			Vector2 toPositionXY = m_gemsTrailDestination.position.XY ();

			// During the float phase the gem only rises along +y, at m_floatingSpeed units per
			// second.
			currentPositionXY += m_floatingSpeed * InternalGetDeltaTime() * Vector2.up;
			m_transform.position = new Vector3 (currentPositionXY.x, currentPositionXY.y, m_transform.position.z);
		}
	}

	public override void OnDisabled ()
	{
		if(!Util.IsNull(m_animationCoroutine)) {
			StopCoroutine(m_animationCoroutine);
			m_animationCoroutine = null;
		}

		m_trail.gameObject.SetActive (false);
		// The value is credited on disable, so it is added when the pool deactivates the gem; the
		// GUI total is refreshed right after.
		PlayerManager.AddGems (m_gemsValue);
		Singleton<GameGUIManager>.instance.ShowPlayerGems (Singleton<PlayerManager>.instance.gems);
	}

	public override void OnInitialize ()
	{
		Initialize ();
	}

	public override void OnRecycled (ManagedGameObject prefab)
	{
		Initialize ();
	}

	/// <summary>
	/// Offsets the gem in x and y only and keeps its z, so several gems can be scattered from one
	/// spawn point.
	/// </summary>
	public void ApplySpreadPosition(Vector2 spreadVector) {
		Vector2 spreadPosition = m_transform.position.XY ();
		spreadPosition += spreadVector;
		m_transform.position = new Vector3 (spreadPosition.x, spreadPosition.y, m_transform.position.z);
	}

	public void SetStartSortingLayerName(string sortingLayerName) {
		if (Util.IsNull(m_spriteRenderer) == false) {
			m_spriteRenderer.sortingLayerName = sortingLayerName;
			Renderer[] renderers = m_trail.GetComponentsInChildren<Renderer>();
			if( renderers != null && renderers.Length > 0 )	{
				foreach( Renderer renderer in renderers ) {
					renderer.sortingLayerName = sortingLayerName;
				}
			}
		}
	}

	public void SetFlagIsInGame(bool flag) {
		m_inGame = flag;
	}

	public void SetValue(long value) {
		m_gemsValue = value;
	}

	void Initialize() {
		GameObject gemsDestinationObject = GameObject.Find(m_nameOfDestination);
		// If no object has the name m_nameOfDestination, Initialize returns early and leaves the
		// timer, trail and animation state unchanged.
		if( Util.IsNull(gemsDestinationObject) ) {
			return;
		}

		m_gemsTrailDestination = gemsDestinationObject.transform;

		m_trail.gameObject.SetActive (true);

		m_currentTime = 0f;

		m_animationDurationWFS = new WaitForSeconds (m_animationDuration);
		m_animationCoroutine = CoroutSpriteAnimation ();
		StartCoroutine (m_animationCoroutine);

		// StartCoroutine runs the coroutine's first step at once, so the first frame is picked
		// from the previous index; this reset only affects the frames after it.
		m_currentIndex = 0;

		m_arrived = false;
	}

	/// <summary>
	/// Each step increments the index and then wraps it by the sprite count; e.g. 4 sprites cycle
	/// 1, 2, 3, 0. With null or empty m_sprites the sprite is left unchanged.
	/// </summary>
	IEnumerator CoroutSpriteAnimation() {
		while(true) {
			m_currentIndex++;

			if (Util.IsNull(m_sprites) == false && m_sprites.Length > 0) {
				m_currentIndex %= m_sprites.Length;
				m_spriteRenderer.sprite = m_sprites [m_currentIndex];
			}

			yield return m_animationDurationWFS;
		}
	}

	void InternalDestroy(float time) {
		if (m_inGame) {
			ObjectPoolManager.Destroy<GemsController> (this, 0.2f);
		} else {
			ObjectPoolManager.Destroy<GemsController> (this);
		}
	}

	/// <summary>
	/// In-game gems follow GameManager's delta time, and all other gems use Unity's smoothed delta
	/// time.
	/// </summary>
	float InternalGetDeltaTime() {
		if (!m_inGame)
			return Time.smoothDeltaTime;
		else {
			return GameManager.GetDeltaTime();
		}
	}
}
