/*
 * Concrete, serializable UnityEvent<float>; Unity cannot serialize the open generic type.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class UEventFloat : UnityEvent<float>
{
}
