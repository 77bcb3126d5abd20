/*
 * Concrete, serializable UnityEvent<GameObject>; Unity cannot serialize the open generic type.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class UEventGameobject : UnityEvent<GameObject>
{
}
