/*
 * Concrete, serializable UnityEvent<PlayerGunController>; Unity cannot serialize the open generic
 * type.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class UEventGunController : UnityEvent<PlayerGunController>
{
}
