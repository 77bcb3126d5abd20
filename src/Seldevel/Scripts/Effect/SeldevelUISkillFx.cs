/*
 * Pooled UI effect; sorting and timed return come from ManagedFXGameObject.
 */
using UnityEngine;

public class SeldevelUISkillFx : ManagedFXGameObject
{
}
