/*
 * A ManagedFXGameObject subclass with an empty body, used as its own type.
 */
using UnityEngine;

public class SeldevelExploBossBloodFX : ManagedFXGameObject
{
}
