/*
 * Abstract panel base: each subclass must supply its own animation, while the inherited disable,
 * initialize and recycle hooks are overridden to do nothing.
 */
using UnityEngine;

public abstract class ManagedPanel : ManagedGameObject {
	public abstract void PanelAnimationPlay();

	public override void OnDisabled ()
	{
	}

	public override void OnInitialize ()
	{
	}

	public override void OnRecycled (ManagedGameObject prefab)
	{
	}
}
