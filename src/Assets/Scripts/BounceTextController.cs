/*
 * Pooled UI text that shows a number, swells from normal size to about double over a tenth of a
 * second, and then hands itself back to ObjectPoolManager. Both pool hooks reset the scale to one,
 * so each reuse starts at its normal size.
 */
using UnityEngine;
using UnityEngine.UI;

public class BounceTextController : ManagedGameObject
{
    private RectTransform m_rectTransform;
    private Text m_text;
    private Transform m_transform;
    private float m_duringTime = 0;

    #region CommonMonoBehaviour

    void Awake()
    {
        m_transform = transform;
        m_rectTransform = GetComponent<RectTransform>();
        m_text = GetComponent<Text>();
    }

    void Update()
    {
        m_duringTime += Time.smoothDeltaTime;
        // Scale grows by 10 per second of elapsed time. At 0.05 s the text is 1.5 times its size,
        // and it is close to 2 when the 0.1 s limit trips.
        m_transform.localScale = Vector2.one * (1 + m_duringTime * 10);
        if (m_duringTime > 0.1f)
        {
            m_duringTime = 0;
            ObjectPoolManager.Destroy<BounceTextController>(this);
        }
    }

    #endregion CommonMonoBehaviour

    #region Inherited Public Method From ManagedGameObject

    public override void OnDisabled()
    {
    }

    public override void OnInitialize()
    {
        m_transform.localScale = Vector2.one;
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        m_transform.localScale = Vector2.one;
    }

    #endregion Inherited Public Method From ManagedGameObject

    #region Public Function

    public void SetBounceText(int count)
    {
        m_text.text = string.Format("{0}", count);
    }

    #endregion Public Function
}
