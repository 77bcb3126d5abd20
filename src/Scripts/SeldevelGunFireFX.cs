/*
 * An empty ManagedFXGameObject subclass with no overrides or fields.
 */
using UnityEngine;

public class SeldevelGunFireFX : ManagedFXGameObject
{
}
