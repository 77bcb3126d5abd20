using System;
using System.Collections.Generic;

public class ZombieComponentSystem : IZombieComponent
{
	private static readonly Dictionary<Type, EZombieComponentType> m_componentKeyPair 
		= new Dictionary<Type, EZombieComponentType>()
			{
				{ typeof(ZombieMoveBase), EZombieComponentType.MOVEMENT },
				{ typeof(ZombieHpBase), EZombieComponentType.HEALTH },
				{ typeof(ZombieSize), EZombieComponentType.SIZE },
				{ typeof(ZombieLookBase), EZombieComponentType.LOOK },
				{ typeof(ZombieDieBase), EZombieComponentType.DIE },
				{ typeof(ZombieSpecificityBase), EZombieComponentType.SPECIFICITY },
			};

	private Dictionary<int, Dictionary<int, Func<ZombieController, string[], int, IZombieComponent>>> m_makingActions;

	public Dictionary<EZombieComponentType, IZombieComponent> components{ get; private set; }

	public EZombieComponentType id{
		get{
			return EZombieComponentType.SYSTEM;
		}
	}

	public ZombieComponentSystem()
	{
		components = new Dictionary<EZombieComponentType, IZombieComponent>(10);
		
		m_makingActions = new Dictionary<int, Dictionary<int, Func<ZombieController, string[], int, IZombieComponent>>>()
		{
			{2, new Dictionary<int, Func<ZombieController, string[], int, IZombieComponent>>()
				{
					{Constants.ZOMBIE_COMPONENT_HEALTH_BASIC, MakeHpNormal}
				}
			},
			{1, new Dictionary<int, Func<ZombieController, string[], int, IZombieComponent>>()
				{
					{Constants.ZOMBIE_COMPONENT_MOVE_BASIC, MakeMoveBasic},
					{Constants.ZOMBIE_COMPONENT_MOVE_SIDEWAY, MakeMoveSide}
				}
			},
			{3, new Dictionary<int, Func<ZombieController, string[], int, IZombieComponent>>()
				{
					{Constants.ZOMBIE_COMPONENT_SIZE_ONE, MakeSizeOne},
					{Constants.ZOMBIE_COMPONENT_SIZE_TWO, MakeSizeTwo},
					{Constants.ZOMBIE_COMPONENT_SIZE_THREE, MakeSizeThree}
				}
			},
			{4, new Dictionary<int, Func<ZombieController, string[], int, IZombieComponent>>()
				{
					{Constants.ZOMBIE_COMPONENT_LOOK_BASIC, MakeLookBasic},
					{Constants.ZOMBIE_COMPONENT_LOOK_TRANSFORM, MakeLookStatusTransform}
				}
			},
			{5, new Dictionary<int, Func<ZombieController, string[], int, IZombieComponent>>()
				{
					{Constants.ZOMBIE_COMPONENT_DIE_NORMAL, MakeDieNormal},
					{Constants.ZOMBIE_COMPONENT_DIE_BOMB, MakeDieBomb},
					{Constants.ZOMBIE_COMPONENT_DIE_GIFT, MakeDieGift}
				}
			},
			{6, new Dictionary<int, Func<ZombieController, string[], int, IZombieComponent>>()
				{
					{Constants.ZOMBIE_COMPONENT_SPECIFICITY_SHIELD, MakeSpecificityShield},
					{Constants.ZOMBIE_COMPONENT_SPECIFICITY_SPLITTWEEN, MakeSpecificitySplitTween},
					{Constants.ZOMBIE_COMPONENT_SPECIFICITY_SLIME, MakeSpecificitySlime},
					{Constants.ZOMBIE_COMPONENT_SPECIFICITY_FREEZE, MakeSpecificityFreeze}
				}
			}
		};
	}

	public void Operation()
	{
		if(components != null && components.Count > 0)
		{
			foreach(var pair in components)
			{
				pair.Value.Operation ();
			}
		}
	}

	public void DisMantle()
	{
		if(components != null && components.Count > 0)
		{
			foreach(var pair in components)
			{
				pair.Value.DisMantle ();
			}
		}
	}

	public T GetComponent<T>() where T : class, IZombieComponent
	{
		IZombieComponent outComponent = null;
		EZombieComponentType type = m_componentKeyPair [typeof(T)];
		bool isSuccess = components.TryGetValue (type, out outComponent);

		if(!isSuccess)
		{
			return null;
		}
		else
		{
			return outComponent as T;
		}
	}

	public void AddComponent(ZombieController owner, int order, int variation, string[] options)
	{
		if(components != null)
		{
			Dictionary<int, Func<ZombieController, string[], int, IZombieComponent>> orderArray = null;
			if(m_makingActions.TryGetValue(order, out orderArray))
			{
				Func<ZombieController, string[], int, IZombieComponent> component = null;
				if(orderArray.TryGetValue(variation, out component))
				{
					if(component != null)
					{
						var componentObject = component(owner, options, 0);
						if(componentObject != null)
						{
							components.Add (componentObject.id, componentObject);
						}

						#if UNITY_EDITOR 
						else { UnityEngine.Debug.Log("component is null"); }
						#endif
					}

					#if UNITY_EDITOR 
					else { UnityEngine.Debug.Log("component is null"); }
					#endif
				}

				#if UNITY_EDITOR 
				else { UnityEngine.Debug.Log("variation is wrong : " + variation); }
				#endif
			}

			#if UNITY_EDITOR 
			else { UnityEngine.Debug.Log("order is wrong : " + order); }
			#endif
		}

		#if UNITY_EDITOR 
		else { UnityEngine.Debug.Log("components is null"); }
		#endif
	}

	private IZombieComponent MakeHpNormal(ZombieController owner, string[] args, int offset)
	{
		float hpCorrection = 0.0f; Util.TryParseToFloat(args[offset], out hpCorrection);

		return new ZombieHpNormal(owner, hpCorrection);
	}

	private IZombieComponent MakeMoveBasic(ZombieController owner, string[] args, int offset)
	{
		float speed = 0.0f; Util.TryParseToFloat(args[offset], out speed);

		return new ZombieMoveLinear(owner, speed);
	}

	private IZombieComponent MakeMoveSide(ZombieController owner, string[] args, int offset)
	{
		float speed = 0.0f; Util.TryParseToFloat(args[offset], out speed);

		return new ZombieMoveSideway(owner, speed);
	}

	private IZombieComponent MakeSizeOne(ZombieController owner, string[] args, int offset)
	{
		return new ZombieSize(owner, 1);
	}

	private IZombieComponent MakeSizeTwo(ZombieController owner, string[] args, int offset)
	{
		return new ZombieSize(owner, 2);
	}

	private IZombieComponent MakeSizeThree(ZombieController owner, string[] args, int offset)
	{
		return new ZombieSize(owner, 3);
	}
		
	private IZombieComponent MakeLookBasic(ZombieController owner, string[] args, int offset)
	{
		float percentage = 0.0f; Util.TryParseToFloat(args[offset], out percentage);
		float duration = 0.0f; Util.TryParseToFloat(args[offset + 1], out duration);

		int type = 0; Util.TryParseToInt (args[offset + 2], out type);

		var lookInformation = StageSystemManager.instance?.GetLookByType(type);

		return new ZombieLookStandard(owner, percentage, duration, lookInformation);
	}

	private IZombieComponent MakeLookStatusTransform(ZombieController owner, string[] args, int offset)
	{
		float transformingDuration = 0.0f; Util.TryParseToFloat(args[offset], out transformingDuration);
		float notTransformingDuration = 0.0f; Util.TryParseToFloat(args[offset + 1], out notTransformingDuration);

		int type = 0; Util.TryParseToInt (args[offset + 2], out type);

		var lookInformation = StageSystemManager.instance?.GetLookByType(type);

		return new ZombieLookStatusTransform(owner, transformingDuration, notTransformingDuration, lookInformation);
	}

	private IZombieComponent MakeSpecificityShield(ZombieController owner, string[] args, int offset)
	{
		return new ZombieShield (owner);
	}

	private IZombieComponent MakeSpecificitySplitTween(ZombieController owner, string[] args, int offset)
	{
		return new ZombieSplitTween (owner);
	}

	private IZombieComponent MakeSpecificityFreeze(ZombieController owner, string[] args, int offset)
	{
		float freezeFormTime = 0.0f; Util.TryParseToFloat (args [offset], out freezeFormTime );
		float normalFormTime = 0.0f; Util.TryParseToFloat (args [offset + 1], out normalFormTime );

		return new ZombieFreeze (owner, freezeFormTime, normalFormTime );
	}

	private IZombieComponent MakeSpecificitySlime(ZombieController owner, string[] args, int offset)
	{
		float slimeFormTime = 0.0f; Util.TryParseToFloat (args [offset], out slimeFormTime );
		float normalFormTime = 0.0f; Util.TryParseToFloat (args [offset + 1], out normalFormTime );

		return new ZombieSlime (owner, slimeFormTime, normalFormTime);
	}

	private IZombieComponent MakeDieNormal(ZombieController owner, string[] args, int offset)
	{
		//폭죽 파티클 파리미터는 1개로 충분
		float selfDestructDamage = 0.0f; Util.TryParseToFloat(args[offset], out selfDestructDamage);

		return new ZombieDieNormal(owner, selfDestructDamage);
	}
		
	private IZombieComponent MakeDieBomb(ZombieController owner, string[] args, int offset)
	{
		//폭발 파티클 파리미터는 1개로 충분
		float selfDestructDamage = 0.0f; Util.TryParseToFloat(args[offset], out selfDestructDamage);

		return new ZombieDieBomb(owner, selfDestructDamage);
	}

	private IZombieComponent MakeDieGift(ZombieController owner, string[] args, int offset)
	{
		float selfDestructDamage = 0.0f; Util.TryParseToFloat(args[offset], out selfDestructDamage);
		int giftCurrency = 0; Util.TryParseToInt(args[offset + 1], out giftCurrency);
		int giftGems = 0; Util.TryParseToInt(args[offset + 2], out giftGems);

		return new ZombieDieGift(owner, selfDestructDamage, giftCurrency, giftGems);
	}
}
