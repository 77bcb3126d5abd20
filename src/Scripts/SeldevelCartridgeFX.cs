/*
 * A distinct ManagedFXGameObject type with no behavior of its own.
 */
using UnityEngine;

public class SeldevelCartridgeFX : ManagedFXGameObject
{
}
