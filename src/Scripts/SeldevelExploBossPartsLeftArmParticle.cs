/*
 * Adds nothing to ManagedFXGameObject beyond a separate type name.
 */
using UnityEngine;

public class SeldevelExploBossPartsLeftArmParticle : ManagedFXGameObject
{
}
