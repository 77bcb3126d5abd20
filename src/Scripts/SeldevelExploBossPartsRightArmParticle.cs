/*
 * Empty subclass; every behavior comes from ManagedFXGameObject unchanged.
 */
using UnityEngine;

public class SeldevelExploBossPartsRightArmParticle : ManagedFXGameObject
{
}
