/*
 * Pooled effect; layering and auto-return come entirely from ManagedFXGameObject.
 */
using UnityEngine;

public class SeldevelExploGiftParticle : ManagedFXGameObject
{
}
