/*
 * Shows a floating damage number that grows and then removes itself. SetHitText writes the value
 * rounded up with a leading minus, for example 12.3 becomes "-13". Update enlarges it every frame,
 * and once 0.2 seconds have passed it resets its timer and is destroyed through ObjectPoolManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHitTextController : ManagedGameObject
{
    private RectTransform m_rectTransform;
    private Text m_text;
    private Transform m_transform;
    private float m_duringTime;
    
    void Awake()
    {

         m_transform = transform;
        m_rectTransform = GetComponent<RectTransform>();
        m_text = GetComponent<Text>();
    }
    
    // Update is called once per frame
    void Update()
    {
       
        this.m_duringTime += UnityEngine.Time.smoothDeltaTime;
        // The scale is 1 + t * 17.5, so it reaches about 4.5 at 0.2 s.
        this.m_transform.localScale = UnityEngine.Vector2.one*(1 + m_duringTime * 5 * 3.5f);

        if (m_duringTime > 0.2f)
        {
            m_duringTime = 0;
            ObjectPoolManager.Destroy<PlayerHitTextController>(this);
        }
    }


    public override void OnDisabled()
    {
    }

    public override void OnInitialize()
    {
        this.m_transform.localScale = UnityEngine.Vector2.one;
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        m_transform.localScale = UnityEngine.Vector2.one;
    }

    public void SetHitText(float hitDamage)
    {
        m_text.text = string.Format("-{0}", UnityEngine.Mathf.Ceil(hitDamage));
    }

   
}
