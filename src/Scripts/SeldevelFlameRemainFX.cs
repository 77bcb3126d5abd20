/*
 * Declares no state or methods; all behavior is from ManagedFXGameObject.
 */
using UnityEngine;

public class SeldevelFlameRemainFX : ManagedFXGameObject
{
}
