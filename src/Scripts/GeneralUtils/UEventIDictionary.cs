/*
 * Concrete, serializable UnityEvent<IDictionary>; Unity cannot serialize the open generic type.
 */
using System;
using System.Collections;
using UnityEngine.Events;

[Serializable]
public class UEventIDictionary : UnityEvent<IDictionary>
{
}
