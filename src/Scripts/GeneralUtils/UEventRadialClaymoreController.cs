/*
 * Concrete, serializable UnityEvent<PlayerRClaymoreController>; Unity cannot serialize the open
 * generic type.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class UEventRadialClaymoreController : UnityEvent<PlayerRClaymoreController>
{
}
