/*
 * Concrete, serializable UnityEvent<FlameController>; Unity cannot serialize the open generic
 * type.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class UEventFlameController : UnityEvent<FlameController>
{
}
