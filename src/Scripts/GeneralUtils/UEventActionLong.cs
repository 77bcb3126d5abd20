/*
 * Concrete, serializable UnityEvent<Action, long>; Unity cannot serialize the open generic type.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class UEventActionLong : UnityEvent<Action, long>
{
}
