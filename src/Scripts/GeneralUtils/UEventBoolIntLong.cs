/*
 * Concrete, serializable UnityEvent<bool, int, long>; Unity cannot serialize the open generic
 * type.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class UEventBoolIntLong : UnityEvent<bool, int, long>
{
}
