/*
 * Empty ManagedFXGameObject subclass; all behavior comes from the base class.
 */
using UnityEngine;

public class SeldevelBombIdleFX : ManagedFXGameObject
{
}
