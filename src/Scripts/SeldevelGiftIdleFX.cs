/*
 * Adds no members, so ManagedFXGameObject supplies all of its behavior.
 */
using UnityEngine;

public class SeldevelGiftIdleFX : ManagedFXGameObject
{
}
