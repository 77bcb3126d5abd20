/*
 * Extension methods that set and read a MonoBehaviour's enabled flag; SetEnable returns the value
 * it assigned.
 */
using UnityEngine;

public static class MonoBehaviourExtension
{
    public static bool SetEnable(this MonoBehaviour monoBehaviour, bool flag)
    {
        return monoBehaviour.enabled = flag;
    }

    public static bool IsEnabled(this MonoBehaviour monoBehaviour)
    {
        return monoBehaviour.enabled;
    }
}
