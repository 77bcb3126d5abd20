/*
 * A distinct ManagedFXGameObject subclass whose body is left empty.
 */
using UnityEngine;

public class SeldevelFlameThrowerFX : ManagedFXGameObject
{
}
