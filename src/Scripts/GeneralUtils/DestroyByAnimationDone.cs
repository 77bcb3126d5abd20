/*
 * Destroys the whole GameObject this component is attached to once AnimationDone is invoked.
 */
using UnityEngine;

public class DestroyByAnimationDone : MonoBehaviour
{
    public void AnimationDone()
    {
        Destroy(this.gameObject);
    }
}
