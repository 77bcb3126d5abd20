/*
 * Concrete, serializable UnityEvent<Vector2>; Unity cannot serialize the open generic type.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class UEventVector2 : UnityEvent<Vector2>
{
}
