/*
 * Declares nothing itself and inherits everything from ManagedFXGameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeldevelScreenDamageFX : ManagedFXGameObject
{
}
