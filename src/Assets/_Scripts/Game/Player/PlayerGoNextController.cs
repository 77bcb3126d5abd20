/*
 * A pooled object that becomes active on initialize and recycle and inactive on disable. Its
 * animator is switched off in Awake and stays off until PlayAnimation enables it, so the animation
 * starts only on request.
 */
using UnityEngine;

public class PlayerGoNextController : ManagedGameObject
{
    public Animator m_animator;
    private void Awake()
    {
        m_animator.enabled = false;
    }

	public override void OnInitialize()
	{
        Initialize();
	}

	public override void OnRecycled(ManagedGameObject prefab)
	{
        Initialize();
	}

	public override void OnDisabled()
	{
        Disable();
	}

    private void Initialize()
    {
        ActiveSelf = true;
    }

    private void Disable()
    {
        ActiveSelf = false;
    }

    public void PlayAnimation()
    {
        m_animator.enabled = true;
    }
}
