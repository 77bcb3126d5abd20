/*
 * Concrete, serializable UnityEvent<UIBaseProgress>; Unity cannot serialize the open generic type.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class UEventProgressUI : UnityEvent<UIBaseProgress>
{
}
