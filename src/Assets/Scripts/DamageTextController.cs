/*
 * Pooled UI label that shows a damage number, grows from its normal size to double over m_lifeTime
 * seconds, and then returns to the pool. Both pool hooks reset the scale and timer, so a reused
 * label starts fresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageTextController : ManagedGameObject
{
    public float m_lifeTime = 0.5f;

    private RectTransform m_rectTransform;
    private Text m_text;
    private Transform m_transform;
    private float m_elapsedTime = 0f;

    #region CommonMonoBehaviour

    void Awake()
    {
        m_transform = transform;
        m_rectTransform = GetComponent<RectTransform>();
        m_text = GetComponent<Text>();
    }

    void Update()
    {
        m_elapsedTime += Time.smoothDeltaTime;
        // Scale is 1 plus the fraction of the lifetime used. With the default 0.5 s, the label is
        // 1.5 times its size at 0.25 s and reaches 2 when it is released.
        m_transform.localScale = Vector2.one * (1 + m_elapsedTime * (1 / m_lifeTime));
        if (m_elapsedTime >= m_lifeTime)
        {
            m_elapsedTime = 0;
            ObjectPoolManager.Destroy<DamageTextController>(this);
        }
    }

    #endregion CommonMonoBehaviour

    #region Inherited Public Method From ManagedGameObject

    public override void OnDisabled()
    {
    }

    public override void OnInitialize()
    {
        InternalInitialize();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        InternalInitialize();
    }

    #endregion Inherited Public Method From ManagedGameObject

    #region Public Function

    public void SetDamageText(float damage)
    {
        // The float is printed with default formatting, so 12.5 shows as "12.5" and 12 shows as
        // "12".
        m_text.text = string.Format("{0}", damage);
    }

    #endregion Public Function

    #region Private Method

    private void InternalInitialize()
    {
        m_transform.localScale = Vector2.one;
        m_elapsedTime = 0;
    }

    #endregion Private Method
}
