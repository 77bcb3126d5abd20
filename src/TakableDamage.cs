/*
 * Passes each TakeDamage amount on to the listeners of onTakeDamageDelegate, an event created once
 * for each component.
 */
using UnityEngine;

public class TakableDamage : MonoBehaviour
{
	public UEventFloat onTakeDamageDelegate { get; private set; } = new UEventFloat();

	public void TakeDamage(float damage)
	{
		onTakeDamageDelegate.Invoke(damage);
	}
}
