/*
 * Drives a three-sprite health marker from the fill values that UIBaseProgress reports. Initialize
 * runs on first setup and on each reuse from the pool; it makes every sprite transparent and the
 * bar full width. The first value change then starts a 0.3-second fade-in in Update. Full and zero
 * events are passed on to the assigned handlers.
 */
using UnityEngine;

public class HpSquare : UIBaseProgress
{
    public UEventProgressUI m_onFullAmount;
    public UEventProgressUI m_onZeroAmount;

    public SpriteRenderer m_hpSquare;
    public SpriteRenderer m_hpBar;
    public SpriteRenderer m_hpBack;

    private Color m_color;
    private float m_duration = 0;
    private float m_time = 0;

    /// <summary>
    /// Set by the first OnChangedValue call. Update does nothing until it is true, so the fade
    /// waits for the first reported value.
    /// </summary>
    private bool m_beaten = false;

    private bool m_animating = false;

    void Update()
    {
        if (m_beaten == true)
        {
            if (m_animating == true)
            {
                m_time += GameManager.GetDeltaTime();

                if (m_time > m_duration)
                {
                    m_animating = false;
                }

                // Alpha rises linearly with elapsed time: with m_duration 0.3 and m_time 0.15 it
                // is 0.5. While the fade runs, all three sprites get this colour each frame, which
                // replaces the fill-based alpha on the square.
                m_color.a = m_time * (1f / m_duration);

                m_hpSquare.color = m_color;
                m_hpBar.color = m_color;
                m_hpBack.color = m_color;

            }

        }
    }

    public override void OnDisabled()
    {
        base.OnDisabled();
    }

    public override void OnInitialize()
    {
        base.OnInitialize();

        Initialize();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        base.OnRecycled(prefab);
        Initialize();
    }

    protected override void OnArrivedFullAmount()
    {
        m_onFullAmount?.Invoke(this);
    }

    protected override void OnArrivedZeroAmount()
    {
        m_onZeroAmount?.Invoke(this);
    }

    protected override void OnChangedValue(float fillValue)
    {
        Color color = m_hpSquare.color;
        color.a = fillValue ;

        m_hpSquare.color = color;

        // The bar's x-scale is three times the fill, matching the 3 used for a full bar in
        // Initialize, so fill 0.5 gives (1.5, 3, 1).
        Vector3 scale = new Vector3(fillValue * 3, 3, 1);
        m_hpBar.transform.localScale = scale;

        if (m_beaten == false)
        {
            m_beaten = true;
        }
    }

    void Initialize()
    {
        m_color = new Color(1, 1, 1, 0);
        m_hpBack.color = m_color;
        m_hpBar.color = m_color;
        m_hpSquare.color = m_color;

        m_hpBar.transform.localScale = new Vector3(3f, 3f, 1f);

        m_beaten = false;
        // Re-arms the fade for the next first value change, with the time restarting from zero.
        m_animating = true;
        m_duration = 0.3f;
        m_time = 0;
    }


}
