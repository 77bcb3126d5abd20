/*
 * An empty ManagedFXGameObject subclass with no fields or overrides.
 */
using UnityEngine;

public class SeldevelExploBossPartsAllArmsParticle : ManagedFXGameObject
{
}
