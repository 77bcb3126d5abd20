/*
 * Runs the game's scripted tutorials as a queue of steps played one at a time. GenerateSequence
 * fills the queue for a tutorial index (1 to 5), and each PlayTutorial call retires a step that
 * has stopped playing and starts the next queued one. Initialize loads four tutorial UI prefabs,
 * takes one pooled instance of each and stores them by flow type; the public Internal... display
 * methods place and show those instances and need Initialize to have run first. The static
 * wrappers forward to the singleton and do nothing, or return a default, when no instance exists.
 */
using System.Collections.Generic;
using Eppy;
using UnityEngine;

public class TutorialSystemManager : Singleton<TutorialSystemManager>
{
	/// <summary>
	/// Prefab references filled by InternalInitialize and set to null by InternalPurge.
	/// </summary>
	public TutorialTouchButton m_complusionTouchButtonPrefab;

	public TutorialHowtoPlayScreen m_howtoPlayScreenPrefab;

	public TutorialHowtoPlayMessage m_howtoPlayMessagePrefab;

	public TutorialHowtoPlayNPCScreen m_howtoPlayNPCScreenPrefab;

	/// <summary>
	/// Pending tutorial steps. This is null before the first GenerateSequence and after Purge;
	/// IsOver reports false while it is null.
	/// </summary>
	public Queue<ISequence> m_tutorialSequenceQueue
	{
		get;
		private set;
	}

	/// <summary>
	/// Step dequeued by InternalSequence and still in progress. It is set back to null once the
	/// step stops playing and Done has been called.
	/// </summary>
	private ISequence m_currentSequence;

	/// <summary>
	/// Becomes true only when GenerateSequence receives an index from 1 to 5.
	/// </summary>
	private bool m_generated;

	/// <summary>
	/// Per-tutorial speed: 6.5 for tutorials 1 to 4 and 15 for tutorial 5. It stays 0 until a
	/// tutorial is generated.
	/// </summary>
	private float m_tutorialFastForwardSpeed;

	/// <summary>
	/// Pooled UI instances keyed by the Constants.TUTORIAL_FLOW_TYPE_* values. It is rebuilt by
	/// InternalInitialize and set to null by InternalPurge.
	/// </summary>
	public Dictionary<int, ManagedGameObject> m_clonedObjectStore
	{
		get;
		private set;
	}

	public static void Initialize()
	{
		Singleton<TutorialSystemManager>.instance?.InternalInitialize();
	}

	public static void CurrentSequenceOverOnHowtoPlay()
	{
		Singleton<TutorialSystemManager>.instance?.InternalCurrentSequenceOverOnHowtoPlay();
	}

	/// <summary>
	/// Does not use the manager instance. The position goes straight to
	/// GameGUIManager.ForcedOnPointerUp, so this works even without a manager.
	/// </summary>
	public static void ForcedShoot(Vector2 v)
	{
		GameGUIManager.ForcedOnPointerUp(v);
	}

	public static void UnComplusionTouchArea()
	{
		Singleton<TutorialSystemManager>.instance?.InternalUnComplusionTouchArea();
	}

	public static void CurrentSequenceOver()
	{
		Singleton<TutorialSystemManager>.instance?.InternalCurrentSequenceOver();
	}

	public static void UnDrawPredictionLine()
	{
		Singleton<TutorialSystemManager>.instance?.InternalUnDrawPredictionLine();
	}

	public static void Skip()
	{
		Singleton<TutorialSystemManager>.instance?.InternalSkip();
	}

	public static float GetTutorialFastForwardSpeed()
	{
		TutorialSystemManager tutorialSystemManager = Singleton<TutorialSystemManager>.instance;
		if (!Util.IsNull(tutorialSystemManager))
		{
			return Singleton<TutorialSystemManager>.instance.m_tutorialFastForwardSpeed;
		}
		// Falls back to 6.5, the same value tutorials 1 to 4 set. With an instance but no
		// generated tutorial, the call above returns the field's default of 0.
		return 6.5f;
	}

	/// <summary>
	/// True only when a queue exists, it is empty and no step is running. A missing manager or a
	/// never-generated queue both give false.
	/// </summary>
	public static bool IsOver()
	{
		TutorialSystemManager instance = Singleton<TutorialSystemManager>.instance;
		if (instance != null)
		{
			return Singleton<TutorialSystemManager>.instance.InternalIsTutorialOver();
		}
		return false;
	}

	public static bool IsGenerated()
	{
		TutorialSystemManager instance = Singleton<TutorialSystemManager>.instance;
		if (instance != null)
		{
			return Singleton<TutorialSystemManager>.instance.InternalIsGenerated();
		}
		return false;
	}

	/// <summary>
	/// Advances by at most one step per call, so it has to be called repeatedly for a tutorial to
	/// progress.
	/// </summary>
	public static void PlayTutorial()
	{
		Singleton<TutorialSystemManager>.instance?.InternalSequence();
	}

	public static void GenerateSequence(int tutorialIndex)
	{
		Singleton<TutorialSystemManager>.instance?.InternalGenerateTutorial(tutorialIndex);
	}

	public static void Purge()
	{
		Singleton<TutorialSystemManager>.instance?.InternalPurge();
	}

	public static bool IsGuidable()
	{
		TutorialSystemManager instance = Singleton<TutorialSystemManager>.instance;
		if (instance != null)
		{
			return Singleton<TutorialSystemManager>.instance.InternalGuidable();
		}
		return false;
	}

	public static void SetGuidable(bool flag)
	{
		Singleton<TutorialSystemManager>.instance?.InternalSetGuidable(flag);
	}

	protected override void Awake()
	{
		base.Awake();
		// Keeps the manager across scene loads, along with its queue, its current step and its
		// stored clones.
		Object.DontDestroyOnLoad(this);
	}

	private void InternalPurge()
	{
		// Done runs before the reference is dropped, so the running step can finish its own
		// cleanup.
		if (m_currentSequence != null)
		{
			m_currentSequence.Done();
			m_currentSequence = null;
		}
		if (m_tutorialSequenceQueue != null)
		{
			m_tutorialSequenceQueue.Clear();
			m_tutorialSequenceQueue = null;
		}
		if (m_complusionTouchButtonPrefab != null)
		{
			m_complusionTouchButtonPrefab = null;
		}
		if (m_howtoPlayScreenPrefab != null)
		{
			m_howtoPlayScreenPrefab = null;
		}
		if (m_howtoPlayMessagePrefab != null)
		{
			m_howtoPlayMessagePrefab = null;
		}
		if (!Util.IsNull(m_howtoPlayNPCScreenPrefab))
		{
			m_howtoPlayNPCScreenPrefab = null;
		}
		// Only the dictionary is emptied; the pooled instances it held are not touched here.
		// Initialize must run again before the display methods can be used.
		if (m_clonedObjectStore != null)
		{
			m_clonedObjectStore.Clear();
			m_clonedObjectStore = null;
		}
		m_generated = false;
	}

	/// <summary>
	/// Message steps get their font, size and text now, in the player's current language. Changing
	/// the language later does not affect steps already queued. For example, index 1 queues nine
	/// steps: an event, five messages, the NPC demo, a 2 second wait and a final message.
	/// </summary>
	private void InternalGenerateTutorial(int tutorialIndex)
	{
		m_generated = false;
		// The old queue is replaced without touching m_currentSequence, so a step already running
		// continues and must finish before the new queue starts. Any index outside 1 to 5 leaves
		// this queue empty and m_generated false, so IsOver then reports true once no step is
		// running.
		m_tutorialSequenceQueue = new Queue<ISequence>();
		if (tutorialIndex == 1)
		{
			m_tutorialSequenceQueue.Enqueue(new TutorialEventSequence(this, delegate
			{
				SeldevelUserEventManager.AddEvent("tyjyzd");
			}));
			m_tutorialSequenceQueue.Enqueue(new TutorialMessageSequence(this, InternalGetScriptByLanguageScripts(Constants.LANGUAGE_INDEX_WHAT_THE_HELL)));
			m_tutorialSequenceQueue.Enqueue(new TutorialMessageSequence(this, InternalGetScriptByLanguageScripts(Constants.LANGUAGE_INDEX_DEFENSE_WALL)));
			m_tutorialSequenceQueue.Enqueue(new TutorialMessageSequence(this, InternalGetScriptByLanguageScripts(Constants.LANGUAGE_INDEX_TOUCH_THE_SCREEN)));
			m_tutorialSequenceQueue.Enqueue(new TutorialMessageSequence(this, InternalGetScriptByLanguageScripts(Constants.LANGUAGE_INDEX_USE_WALL_SPECIFIC)));
			m_tutorialSequenceQueue.Enqueue(new TutorialMessageSequence(this, InternalGetScriptByLanguageScripts(Constants.LANGUAGE_INDEX_I_WILL_SHOW_YOU)));
			m_tutorialSequenceQueue.Enqueue(new TutorialHowtoPlayNPCSequence(this));
			m_tutorialSequenceQueue.Enqueue(new TutorialWaitTime(this, 2f));
			m_tutorialSequenceQueue.Enqueue(new TutorialMessageSequence(this, InternalGetScriptByLanguageScripts(Constants.LANGUAGE_INDEX_LETS_DO_IT)));
			m_generated = true;
			m_tutorialFastForwardSpeed = 6.5f;
		}
		else if (tutorialIndex == 2)
		{
			m_tutorialSequenceQueue.Enqueue(new TutorialHowtoPlaySequence(this));
			m_tutorialSequenceQueue.Enqueue(new TutorialMessageSequence(this, InternalGetScriptByLanguageScripts(Constants.LANGUAGE_INDEX_SHOOT_AND_RELOAD)));
			m_tutorialSequenceQueue.Enqueue(new TutorialMessageSequence(this, InternalGetScriptByLanguageScripts(Constants.LANGUAGE_INDEX_LETS_USE_HEAVY)));
			m_tutorialSequenceQueue.Enqueue(new TutorialHowtoPlaySequence(this));
			m_tutorialSequenceQueue.Enqueue(new TutorialMessageSequence(this, InternalGetScriptByLanguageScripts(Constants.LANGUAGE_INDEX_VERY_MANY_WEAPON_IN_ARMORY)));
			m_tutorialSequenceQueue.Enqueue(new TutorialEventSequence(this, delegate
			{
				SeldevelUserEventManager.AddEvent("b1mu4g");
			}));
			m_generated = true;
			m_tutorialFastForwardSpeed = 6.5f;
		}
		else if (tutorialIndex == 3)
		{
			m_tutorialSequenceQueue.Enqueue(new TutorialMessageSequence(this, InternalGetScriptByLanguageScripts(Constants.LANGUAGE_INDEX_THAT_POLICE_OFFICERS)));
			m_tutorialSequenceQueue.Enqueue(new TutorialMessageSequence(this, InternalGetScriptByLanguageScripts(Constants.LANGUAGE_INDEX_LETS_USE_MACHINE_GUN)));
			m_tutorialSequenceQueue.Enqueue(new TutorialComplusionButtonSequence(this, Constants.SLOT_TYPE_MACHINE));
			m_tutorialSequenceQueue.Enqueue(new TutorialHowtoPlaySequence(this));
			m_tutorialSequenceQueue.Enqueue(new TutorialMessageSequence(this, InternalGetScriptByLanguageScripts(Constants.LANGUAGE_INDEX_GOOD_MACHINE_GUN)));
			m_tutorialSequenceQueue.Enqueue(new TutorialEventSequence(this, delegate
			{
				SeldevelUserEventManager.AddEvent("bu3ugh");
			}));
			m_generated = true;
			m_tutorialFastForwardSpeed = 6.5f;
		}
		else if (tutorialIndex == 4)
		{
			m_tutorialSequenceQueue.Enqueue(new TutorialMessageSequence(this, InternalGetScriptByLanguageScripts(Constants.LANGUAGE_INDEX_LETS_USE_CLAYMORE)));
			m_tutorialSequenceQueue.Enqueue(new TutorialComplusionButtonSequence(this, Constants.SLOT_TYPE_CLAYMORE));
			m_tutorialSequenceQueue.Enqueue(new TutorialWaitTime(this, 3f));
			m_tutorialSequenceQueue.Enqueue(new TutorialMessageSequence(this, InternalGetScriptByLanguageScripts(Constants.LANGUAGE_INDEX_AWESOME)));
			m_tutorialSequenceQueue.Enqueue(new TutorialEventSequence(this, delegate
			{
				SeldevelUserEventManager.AddEvent("xs5lgj");
			}));
			m_generated = true;
			m_tutorialFastForwardSpeed = 6.5f;
		}
		else if (tutorialIndex == 5)
		{
			m_tutorialSequenceQueue.Enqueue(new TutorialMessageSequence(this, InternalGetScriptByLanguageScripts(Constants.LANGUAGE_INDEX_LETS_USE_FIRETHROWER)));
			m_tutorialSequenceQueue.Enqueue(new TutorialComplusionButtonSequence(this, Constants.SLOT_TYPE_FLAME));
			m_tutorialSequenceQueue.Enqueue(new TutorialWaitTime(this, 3f));
			m_tutorialSequenceQueue.Enqueue(new TutorialMessageSequence(this, InternalGetScriptByLanguageScripts(Constants.LANGUAGE_INDEX_THATS_ENOUGH)));
			m_tutorialSequenceQueue.Enqueue(new TutorialEventSequence(this, delegate
			{
				SeldevelUserEventManager.AddEvent("vq90wp");
			}));
			m_generated = true;
			// Tutorial 5 is the only one that uses a faster speed than 6.5.
			m_tutorialFastForwardSpeed = 15f;
		}
	}

	private void InternalSequence()
	{
		// A step that has stopped playing is retired first. This lets the same call start the next
		// step, so there is no idle call between two steps.
		if (m_currentSequence != null && !m_currentSequence.IsPlaying())
		{
			m_currentSequence.Done();
			m_currentSequence = null;
		}
		// A new step starts only when none is running. An empty or null queue leaves the manager
		// idle.
		if (m_currentSequence == null && m_tutorialSequenceQueue != null && m_tutorialSequenceQueue.Count > 0)
		{
			m_currentSequence = m_tutorialSequenceQueue.Dequeue();
			m_currentSequence.PlayStart();
		}
	}

	/// <summary>
	/// Each call loads the prefabs again, takes new pooled instances and replaces the whole store.
	/// </summary>
	private void InternalInitialize()
	{
		m_complusionTouchButtonPrefab = ResourceManager.GetPrefabInCommon<TutorialTouchButton>();
		m_howtoPlayMessagePrefab = ResourceManager.GetPrefabInCommon<TutorialHowtoPlayMessage>();
		m_howtoPlayScreenPrefab = ResourceManager.GetPrefabInCommon<TutorialHowtoPlayScreen>();
		m_howtoPlayNPCScreenPrefab = ResourceManager.GetPrefabInCommon<TutorialHowtoPlayNPCScreen>();
		TutorialTouchButton tutorialTouchButton = ObjectPoolManager.Instantiate<TutorialTouchButton>(m_complusionTouchButtonPrefab);
		// The clone's local position is set from the prefab's world position, which copies the
		// prefab's placement.
		tutorialTouchButton.m_transform.localPosition = m_complusionTouchButtonPrefab.m_transform.position;
		TutorialHowtoPlayScreen tutorialHowtoPlayScreen = ObjectPoolManager.Instantiate<TutorialHowtoPlayScreen>(m_howtoPlayScreenPrefab);
		tutorialHowtoPlayScreen.m_transform.localPosition = m_howtoPlayScreenPrefab.m_transform.position;
		TutorialHowtoPlayMessage tutorialHowtoPlayMessage = ObjectPoolManager.Instantiate<TutorialHowtoPlayMessage>(m_howtoPlayMessagePrefab);
		tutorialHowtoPlayMessage.m_transform.localPosition = m_howtoPlayMessagePrefab.m_transform.position;
		TutorialHowtoPlayNPCScreen tutorialHowtoPlayNPCScreen = ObjectPoolManager.Instantiate<TutorialHowtoPlayNPCScreen>(m_howtoPlayNPCScreenPrefab);
		tutorialHowtoPlayNPCScreen.m_transform.localPosition = m_howtoPlayNPCScreenPrefab.m_transform.position;
		m_clonedObjectStore = new Dictionary<int, ManagedGameObject>
		{
			{ Constants.TUTORIAL_FLOW_TYPE_MESSAGE, tutorialHowtoPlayMessage },
			{ Constants.TUTORIAL_FLOW_TYPE_HOWTOPLAY, tutorialHowtoPlayScreen },
			{ Constants.TUTORIAL_FLOW_TYPE_BUTTON, tutorialTouchButton },
			{ Constants.TUTORIAL_FLOW_TYPE_NPC, tutorialHowtoPlayNPCScreen }
		};
	}

	public void InternalSkip()
	{
	}

	/// <summary>
	/// Touch is blocked for the given tutorial index before the slot is looked up. If
	/// GetTutorialButton returns null, touch stays blocked until UnComplusionTouchArea is called.
	/// </summary>
	public void InternalComplusionTouchArea(int currentTutorialIndex)
	{
		if (!m_clonedObjectStore.ContainsKey(Constants.TUTORIAL_FLOW_TYPE_BUTTON))
		{
			return;
		}
		GameGUIManager.BlockTutorialTouch(currentTutorialIndex);
		SlotController tutorialButton = GameGUIManager.GetTutorialButton(currentTutorialIndex);
		if (tutorialButton == null)
		{
			return;
		}
		TutorialTouchButton component = m_clonedObjectStore[Constants.TUTORIAL_FLOW_TYPE_BUTTON].GetComponent<TutorialTouchButton>();
		if (component == null)
		{
			return;
		}
		component.ActiveSelf = true;
		component.transform.SetParent(GameGUIManager.GetTutorialParentTransformBottom());
		// The highlight button takes the slot's local position under the bottom tutorial parent,
		// so it sits over that slot.
		component.transform.localPosition = tutorialButton.transform.localPosition;
	}

	/// <summary>
	/// The stored message clone only gates this call. The text is shown on a fresh instance taken
	/// from the pool and placed under the middle parent.
	/// </summary>
	public void InternalHowtoPlayMessage(Font font, int fontSize, string message)
	{
		if (!m_clonedObjectStore.ContainsKey(Constants.TUTORIAL_FLOW_TYPE_MESSAGE))
		{
			return;
		}
		GameGUIManager.BlockTutorialTouch();
		TutorialHowtoPlayMessage component = m_clonedObjectStore[Constants.TUTORIAL_FLOW_TYPE_MESSAGE].GetComponent<TutorialHowtoPlayMessage>();
		if (!(component == null))
		{
			TutorialHowtoPlayMessage tutorialHowtoPlayMessage = ObjectPoolManager.Instantiate<TutorialHowtoPlayMessage>(m_howtoPlayMessagePrefab);
			tutorialHowtoPlayMessage.ActiveSelf = true;
			tutorialHowtoPlayMessage.transform.SetParent(GameGUIManager.GetTutorialParentTransformMiddle());
			tutorialHowtoPlayMessage.m_tutorialText.font = font;
			tutorialHowtoPlayMessage.m_tutorialText.fontSize = fontSize;
			tutorialHowtoPlayMessage.m_tutorialText.text = message;
		}
	}

	/// <summary>
	/// Blocks tutorial touch, then puts the how-to-play clone on the screen parent and starts it.
	/// </summary>
	public void InternalDrawPredictionLine()
	{
		if (!m_clonedObjectStore.ContainsKey(Constants.TUTORIAL_FLOW_TYPE_HOWTOPLAY))
		{
			return;
		}
		GameGUIManager.BlockTutorialTouch();
		TutorialHowtoPlayScreen component = m_clonedObjectStore[Constants.TUTORIAL_FLOW_TYPE_HOWTOPLAY].GetComponent<TutorialHowtoPlayScreen>();
		if (!(component == null))
		{
			component.ActiveSelf = true;
			component.transform.SetParent(GameGUIManager.GetTutorialParentTransformScreen());
			component.Play();
		}
	}

	/// <summary>
	/// Same steps as InternalDrawPredictionLine, but for the NPC demo clone.
	/// </summary>
	public void InternalHowtoPlayNPCDrawPredictionLine()
	{
		if (!m_clonedObjectStore.ContainsKey(Constants.TUTORIAL_FLOW_TYPE_NPC))
		{
			return;
		}
		GameGUIManager.BlockTutorialTouch();
		TutorialHowtoPlayNPCScreen component = m_clonedObjectStore[Constants.TUTORIAL_FLOW_TYPE_NPC].GetComponent<TutorialHowtoPlayNPCScreen>();
		if (!(component == null))
		{
			component.ActiveSelf = true;
			component.transform.SetParent(GameGUIManager.GetTutorialParentTransformScreen());
			component.Play();
		}
	}

	/// <summary>
	/// Acts only on the how-to-play screen, not on the NPC screen. It does nothing while that
	/// screen is inactive.
	/// </summary>
	public void InternalUnDrawPredictionLine()
	{
		if (m_clonedObjectStore == null)
		{
			return;
		}
		TutorialHowtoPlayScreen component = m_clonedObjectStore[Constants.TUTORIAL_FLOW_TYPE_HOWTOPLAY].GetComponent<TutorialHowtoPlayScreen>();
		if (component == null || !component.ActiveSelf)
		{
			return;
		}
		// Closes the screen through the same handler that the screen's own button uses.
		component.OnButtonClicked();
	}

	private void InternalUnComplusionTouchArea()
	{
		// Lifts the touch block set by InternalComplusionTouchArea and by the display methods.
		GameGUIManager.UnBlockTutorialTouch();
	}

	/// <summary>
	/// Only marks the step as over. InternalSequence calls Done and moves to the next step on a
	/// later call.
	/// </summary>
	private void InternalCurrentSequenceOver()
	{
		m_currentSequence?.PlayOver();
	}

	private void InternalCurrentSequenceOverOnHowtoPlay()
	{
		// Ends the current step only when it is a how-to-play or an NPC demo step. A call that
		// arrives during a message, wait or button step is ignored.
		if (m_currentSequence != null)
		{
			if (m_currentSequence.Type == Constants.TUTORIAL_FLOW_TYPE_HOWTOPLAY)
			{
				m_currentSequence?.PlayOver();
			}
			else if (m_currentSequence.Type == Constants.TUTORIAL_FLOW_TYPE_NPC)
			{
				m_currentSequence?.PlayOver();
			}
		}
	}

	private bool InternalIsTutorialOver()
	{
		// When a step is running, this always returns false, whatever is left in the queue.
		if (m_currentSequence == null)
		{
			if (m_tutorialSequenceQueue != null)
			{
				return !(m_tutorialSequenceQueue.Count > 0);
			}
			return false;
		}
		return false;
	}

	private bool InternalIsGenerated()
	{
		return m_generated;
	}

	private Font InternalGetFontByLanguageScripts()
	{
		return LanguageManager.GetFont(Singleton<PlayerManager>.instance.language);
	}

	private int InternalGetFontSizeByLanguageScripts(int index)
	{
		return LanguageManager.GetSize(index, Singleton<PlayerManager>.instance.language);
	}

	private string InternalGetMessageByLanguageScripts(int index)
	{
		return LanguageManager.GetLanguageData(index, Singleton<PlayerManager>.instance.language);
	}

	/// <summary>
	/// Packs the font for the player's language with the size and text for the given index, both
	/// resolved in that same language.
	/// </summary>
	private Tuple<Font, int, string> InternalGetScriptByLanguageScripts(int index)
	{
		return new Tuple<Font, int, string>(InternalGetFontByLanguageScripts(), InternalGetFontSizeByLanguageScripts(index), InternalGetMessageByLanguageScripts(index));
	}

	private bool InternalGuidable()
	{
		// The guidable flag is kept in PlayerManager; this manager holds no copy of it.
		return PlayerManager.IsGuidable();
	}

	private void InternalSetGuidable(bool flag)
	{
		PlayerManager.SetGuidable(flag);
	}
}
