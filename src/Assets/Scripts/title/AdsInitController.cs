/*
 * Pooled prefab that caches the sibling AdsInit component in Awake and starts it when the pool
 * calls OnInitialize.
 */
using UnityEngine;
using TalroDor.Ads;
using Eppy;

public class AdsInitController : ManagedGameObject
{
    private AdsInit m_adsInit;

    void Awake()
    {
        m_adsInit = GetComponent<AdsInit>();
    }

    public override void OnInitialize()
    {
        m_adsInit.Initialize();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {

    }

    public override void OnDisabled()
    {

    }
}
