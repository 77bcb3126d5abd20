/*
 * An empty class body over ManagedFXGameObject with no overrides.
 */
using UnityEngine;

public class SeldevelExploPartsLeftArmParticle : ManagedFXGameObject
{
}
