/*
 * Internal pooled effect; all sorting and return logic is inherited.
 */
using UnityEngine;

class SeldevelExploPartsRightArmParticle : ManagedFXGameObject
{
}
