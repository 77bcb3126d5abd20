/*
 * Runs one pooled zombie. Each pool initialize or recycle builds a fresh component system and
 * attaches the damage listener. GenerateComponents then fills that system from parameter records
 * and caches the HP, move, size and die parts, and Run forwards each call to every component's
 * Operation. TakeDamage, SelfDestruct and Die go to the cached parts. Disable tears the system
 * down and detaches the listener, so GenerateComponents must come after Initialize on each use.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[RequireComponent(typeof(TakableDamage))]
public class ZombieController : ManagedGameObject
{
	#region Inspector
	public UIBaseProgress m_hpUI;

	public SpriteRenderer m_renderer;
	public Transform m_vfxTransform;
	public Transform m_shadowTransform;

	public Collider2D m_collider;
	#endregion

	/// <summary>
	/// Replaced by a new instance on every Initialize and set to null on Disable, so components
	/// never carry over between pool uses.
	/// </summary>
	private ZombieComponentSystem m_componentSystem;

	public Transform transform{ get; private set; }

	//고정된 컴포넌트????
	private ZombieHpBase m_essentialComponentHp;
	private ZombieMoveBase m_essentialComponentMove;
	private ZombieSize m_essentialComponentSize;
	private ZombieDieBase m_essentialComponentDie;

	//다른 컴포넌트에서도 사용하는 속성
	public TakableDamage takableDamage{ get; private set; }
	public int columnNumber{ get; set; }
	public int rowNumber{ get; set; }
	public long currency{ get; set; }
	/// <summary>
	/// Reads through the cached HP component, so it throws until GenerateComponents has added a
	/// HEALTH component.
	/// </summary>
	public float maxHp
	{
		get
		{
			return this.m_essentialComponentHp.maxHp;
		}
			
		set
		{
			this.m_essentialComponentHp.maxHp = value;
		}
	}

	public float originalHp
	{
		get
		{
			return this.m_essentialComponentHp.originalHp;
		}
	}

	#region Unity Lifecycle
	private void Awake() 
	{
		this.transform = base.GetComponent<Transform>();
		this.takableDamage = base.GetComponent<TakableDamage>();

		var propertyBlock = new MaterialPropertyBlock();
		// Setting the color through a property block changes only this renderer and leaves the
		// shared material untouched.
		propertyBlock.SetColor("_Color", StageSystemManager.GetOverlayColor());
		this.m_renderer.SetPropertyBlock(propertyBlock);
	}
	#endregion

	#region Extends ManagedGameObject

	public override void OnInitialize()
	{
		this.Initialize();
	}

	public override void OnRecycled(ManagedGameObject prefab)
	{
		this.Initialize();
	}

	public override void OnDisabled()
	{
		this.Disable();
	}

	#endregion

	public void TakeDamage(float damage)
	{
		this.m_essentialComponentHp?.TakeDamage (damage);
	}

	public float SelfDestruct()
	{
		float resultDamage = 0.0f;

		if(this.m_essentialComponentDie != null)
		{
			resultDamage = this.m_essentialComponentDie.SelfDestruct ();
		}

		return resultDamage;
	}

	public void Die()
	{
		this.m_essentialComponentDie?.Die();
	}

	//Parameter는 TypeVariation, Parameters(options고유의 값)만 있어도 됨
	public void GenerateComponents(ZombieComponentParameter[] parameters)
	{
		//initialize component generate.
		if(parameters == null)
		{
			
		}

		if(this.m_componentSystem == null)
		{
			
		}

		foreach(var parameter in parameters)
		{
			// Each record picks a group by m_type and a maker by m_typeVariation, and the system
			// adds the result keyed by its id, so two records of the same group throw on the
			// duplicate key.
			this.m_componentSystem.AddComponent(this, parameter.m_type, parameter.m_typeVariation, parameter.m_parameters);
		}
			
		// A group that was not supplied leaves its field null: TakeDamage, SelfDestruct and Die
		// tolerate that, but GetSizeFactor and maxHp do not.
		this.m_essentialComponentHp = this.m_componentSystem.GetComponent<ZombieHpBase>();
		this.m_essentialComponentMove = this.m_componentSystem.GetComponent<ZombieMoveBase>();
		this.m_essentialComponentSize = this.m_componentSystem.GetComponent<ZombieSize>();
		this.m_essentialComponentDie = this.m_componentSystem.GetComponent<ZombieDieBase>();
	}

	public T GetZombieComponent<T>() where T : class, IZombieComponent
	{
		return this.m_componentSystem.GetComponent<T>();
	}

	private void Initialize()
	{
		this.m_componentSystem = new ZombieComponentSystem();

		this.columnNumber = 0;
		this.rowNumber = 0;

		float randomTime = Random.value;

		// Paired with the RemoveListener in Disable, so a recycled zombie receives each hit only
		// once.
		this.takableDamage.onTakeDamageDelegate.AddListener(this.TakeDamage);
	}

	private void Disable()
	{
		this.m_componentSystem?.DisMantle();
		this.m_componentSystem = null;

		this.m_essentialComponentDie = null;
		this.m_essentialComponentHp = null;
		this.m_essentialComponentMove = null;
		this.m_essentialComponentSize = null;

		this.takableDamage.onTakeDamageDelegate.RemoveListener(this.TakeDamage);
	}

	public void Run()
	{
		this.m_componentSystem?.Operation();
	}

	//Zombie를 감싸는 다른 개체에서 사용
	public int GetSizeFactor() => this.m_essentialComponentSize.sizeFactor;
}
