/*
 * Draws an aiming line from this object's position along a set direction, ending at the first
 * raycast result tagged Enemy, Wall or Ground, or after 3000 units, and places an end marker
 * there. ShowPredictionLine stores the direction and enables the renderer, Update redraws
 * everything each frame while the renderer stays enabled, and HidePredictionLine stops it. When
 * the support line is enabled, the bounce direction off the hit surface goes to a
 * PredictionLineSupport, which draws the reflected segment. Both lines scroll their material's
 * texture along their length.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class PredictionLine : MonoBehaviour
{
    public PredictionLineSupport m_supportLine;
    public GameObject m_endPoint;

    private LineRenderer m_lineRenderer;
    private Transform m_transform;
    private Vector2 m_lineDirection;
    private float m_linePosX;
    private Vector2 _reflVec;
    /// <summary>
    /// When true, the reflected segment is drawn and this line's own end marker is hidden, since
    /// the support line shows its own.
    /// </summary>
    private bool m_enableSupportLine;

    #region CommonMonoBehaviour

    void Awake()
    {
        m_lineRenderer = GetComponent<LineRenderer>();
        m_transform = transform;
    }

    void OnEnable()
    {
        m_lineRenderer.enabled = false;
        m_lineDirection = Vector2.zero;
        m_linePosX = 0;
        m_lineRenderer.sortingLayerName = "UI";
        _reflVec = Vector2.zero;
    }

    void Update()
    {
        if (m_lineRenderer.enabled)
        {
            Vector3 dir = Vector3.zero;
            dir.x = m_lineDirection.x;
            dir.y = m_lineDirection.y;

            float distance = 3000;
            // Atan2 gives the angle from +x, and the -90 turns the marker's up axis onto the line;
            // for example, dir (0,1) gives 90 and a rotation of 0.
            float angle = Mathf.Atan2(dir.normalized.y, dir.normalized.x) * Mathf.Rad2Deg;
            m_endPoint.transform.rotation = Quaternion.Euler(0, 0, angle - 90);

            _reflVec = Vector2.zero;
            RaycastHit2D[] hit = Physics2D.RaycastAll(m_transform.position, dir, distance);
            foreach (RaycastHit2D hitInfo in hit)
            {
                if (hitInfo.transform.CompareTag("Enemy") || hitInfo.transform.CompareTag("Wall") || hitInfo.transform.CompareTag("Ground"))
                {
                    distance = hitInfo.distance;
                    _reflVec = Reflection(hitInfo.normal, dir);
                    break;
                }
            }

            // Multiplying the raw direction by the hit distance lands on the hit point when dir is
            // unit length.
            Vector3 endPos = m_transform.position + dir * distance;

            if (m_lineDirection == Vector2.zero)
                m_endPoint.transform.position = new Vector2(-1000, -1000);
            else
                m_endPoint.transform.position = endPos;

            if (m_lineDirection == Vector2.zero || !m_enableSupportLine)
            {
                m_supportLine.ShowPredictionLine(new Vector2(-1000, -1000), Vector2.zero);
            }
            else
            {
                Vector2 supportpos = endPos.XY();
                // Starting one reflected-vector step past the hit keeps the support ray from
                // beginning on the surface it bounced from.
                m_supportLine.ShowPredictionLine(supportpos + _reflVec, _reflVec);
            }
            m_lineRenderer.SetPosition(0, endPos);
            m_lineRenderer.SetPosition(1, m_transform.position);

            float dist = Vector2.Distance(endPos, m_transform.position);
            // The texture repeats five times per 100 units, and the scroll step is divided by that
            // count so the world-space speed stays even: at 300 units there are 15 repeats. A
            // zero-length line gives a count of 0 and an infinite or NaN step, which is reset to
            // 0.
            float repeatCount = (dist / 100.0f * 5.0f);
            float offset = 4.0f * Time.deltaTime;
            m_lineRenderer.material.SetFloat("_RepeatCount", repeatCount);
            offset /= repeatCount;
            if (float.IsInfinity(offset) || float.IsNaN(offset)) offset = 0;

            m_linePosX += offset;
            if (m_linePosX > 1.0f)
                m_linePosX = 0;
            m_lineRenderer.material.SetFloat("_Offset", m_linePosX);
        }
    }

    #endregion CommonMonoBehaviour

    #region Public Method

    public void ShowPredictionLine(Vector2 dir)
    {
        m_lineDirection = dir;
        m_lineRenderer.enabled = true;
    }

    public void SetEnableSupportLine(bool flag)
    {
        m_enableSupportLine = flag;
        m_endPoint.SetActive(!flag);
    }

    public void HidePredictionLine()
    {
        m_lineDirection = Vector2.zero;
        m_lineRenderer.SetPosition(0, new Vector3(0, 0, 0));
        m_lineRenderer.SetPosition(1, new Vector3(0, 0, 0));
        m_lineRenderer.enabled = false;
        m_endPoint.transform.position = new Vector2(-1000, -1000);

        m_supportLine.HidePredictionLine();
    }

    public void ChangeColor(Color color)
    {
        m_lineRenderer.startColor = color;
        m_lineRenderer.endColor = color;

        m_endPoint.GetComponent<SpriteRenderer>().color = color;

        m_supportLine.ChangeColor(color);
    }
    #endregion Public Method

    #region Private Method

    private Vector3 Reflection(Vector3 normal, Vector3 inVec)
    {
        // Mirrors inVec about the surface as v - 2(n·v)n; for example, normal (0,1) and inVec
        // (1,-1) give (1,1).
        Vector3 tmpVec = -Vector3.Dot(normal, inVec) * normal * 2;

        return tmpVec + inVec;
    }

    #endregion Private Method
}
