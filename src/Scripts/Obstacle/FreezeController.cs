/*
 * Makes an obstacle answer every hit with a floating miss text and no other effect. Awake caches
 * the transform, box collider and TakableDamage component. OnInitialize and OnRecycled both enable
 * the collider and subscribe TakeDamage to the damage event. OnDisabled undoes both steps, so a
 * pooled instance is subscribed only during each active life.
 */
using System;

using UnityEngine;
using UnityEngine.Events;

using Eppy;

[RequireComponent(typeof(TakableDamage))]
public class FreezeController : ManagedGameObject
{
    MissTextController m_missTextController;

    public Transform transform { get; set; }
    public Collider2D collider { get; set; }
    public TakableDamage takableDamage { get; set; }

    private void Awake()
    {
        this.transform = this.GetComponent<Transform>();
        this.collider = this.GetComponent<BoxCollider2D>();
        this.takableDamage = this.GetComponent<TakableDamage>();
    }

    public override void OnInitialize()
    {
        this.Initialize();
    }

    public override void OnDisabled()
    {
        this.collider.enabled = false;
        // RemoveAllListeners clears every listener on the event, so the next Initialize can add
        // TakeDamage without it firing twice.
        this.takableDamage.onTakeDamageDelegate.RemoveAllListeners();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        this.Initialize();
    }


    public void TakeDamage(float damage)
    {
        Boolean isNull = Util.IsNull(this.m_missTextController);

        // A new miss text is requested only when none is held or the held one has gone inactive,
        // so rapid hits reuse one visible popup.
        if (isNull || (!isNull && !this.m_missTextController.ActiveSelf))
        {
            this.m_missTextController = GameGUIManager.TakeMiss(
                this.transform.position,
                0.0f);
        }
    }

    private void Initialize()
    {
        this.collider.enabled = true;
        this.takableDamage.onTakeDamageDelegate.AddListener(this.TakeDamage);
    }
}
