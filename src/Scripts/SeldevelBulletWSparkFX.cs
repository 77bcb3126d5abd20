/*
 * Adds no members and inherits everything from ManagedFXGameObject.
 */
using UnityEngine;

public class SeldevelBulletWSparkFX : ManagedFXGameObject
{
}
