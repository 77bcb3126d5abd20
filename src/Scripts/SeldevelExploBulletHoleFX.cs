/*
 * A ManagedFXGameObject subclass that declares no members of its own.
 */
using UnityEngine;

public class SeldevelExploBulletHoleFX : ManagedFXGameObject
{
}
