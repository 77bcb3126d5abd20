/*
 * Concrete, serializable UnityEvent<int>; Unity cannot serialize the open generic type.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class UEventInt : UnityEvent<int>
{
}
