/*
 * Serializable subclass of the argument-less UnityEvent, so the inspector can hold it.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class UEvent : UnityEvent
{
}
