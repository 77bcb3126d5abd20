/*
 * Concrete, serializable UnityEvent<PlayerFlameThrowerController>; Unity cannot serialize the open
 * generic type.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class UEventPlayerFlameController : UnityEvent<PlayerFlameThrowerController>
{
}
