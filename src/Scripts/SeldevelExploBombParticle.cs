/*
 * Empty subclass; all of its logic is inherited from ManagedFXGameObject.
 */
using UnityEngine;

public class SeldevelExploBombParticle : ManagedFXGameObject
{
}
