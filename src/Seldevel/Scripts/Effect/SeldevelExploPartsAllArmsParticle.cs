/*
 * Pooled particle effect whose behavior is fully inherited from ManagedFXGameObject.
 */
using UnityEngine;

public class SeldevelExploPartsAllArmsParticle : ManagedFXGameObject
{
}
