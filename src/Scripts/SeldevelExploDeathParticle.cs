/*
 * Inherits all of its behavior from ManagedFXGameObject and adds nothing.
 */
using UnityEngine;

public class SeldevelExploDeathParticle : ManagedFXGameObject
{
}
