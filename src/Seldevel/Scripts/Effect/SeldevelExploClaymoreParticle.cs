/*
 * Pooled effect using all sorting and timed-return behavior from its base.
 */
using UnityEngine;

public class SeldevelExploClaymoreParticle : ManagedFXGameObject
{
}
