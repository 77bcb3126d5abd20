/*
 * Declares no members, so it relies entirely on ManagedFXGameObject.
 */
using UnityEngine;

public class SeldevelExploBossDeathParticle : ManagedFXGameObject
{
}
