/*
 * Drives one pooled title-screen zombie that cycles sprite frames while sliding down the screen
 * and swaying left and right. OnInitialize and OnRecycled both run Initialize, which picks a frame
 * row and start frame, places the sprite and shadow at a random x, and starts the Animation and
 * Move coroutines. OnDisabled stops both, which matters for pooled objects that are reused. The
 * coroutines share m_sprites, m_currentIndex, m_state and the child transforms.
 */
using UnityEngine;
using System.Collections;

public class TitleZombieController : ManagedGameObject {
    public SpriteRenderer m_vfxRenderer;
    public Transform m_vfxTransform;
    public Transform m_shadowTransform;
    public Vector2 m_animationArea;
    public float m_speed;

    public float m_maxY;
    public float m_minY;

    public bool m_developBackgroundColor;

    /// <summary>
    /// Built once in Awake and yielded by every Animation step, so the 0.23 s wait object is
    /// reused.
    /// </summary>
    WaitForSeconds m_animationWaitDelayWFS;
    IEnumerator m_animationCoroutine;
    IEnumerator m_moveCoroutine;

    Sprite[] m_sprites;
    int m_damagedIndex;
    int m_currentIndex;
    /// <summary>
    /// 1 sways the sprite right and -1 left; Move flips it at the m_animationArea bounds.
    /// </summary>
    int m_state;

    /// <summary>
    /// Hides Component.transform with the value cached in Awake, which Move reads every frame.
    /// </summary>
    public new Transform transform {
        get; private set;
    }

    void Awake() {
        this.transform = GetComponent<Transform>();
        this.m_animationWaitDelayWFS = new WaitForSeconds(0.23f);

        // Tints this renderer with the stage overlay color through a property block, leaving the
        // shared material unchanged.
        if(!this.m_developBackgroundColor) {
            MaterialPropertyBlock propertyBlock = new MaterialPropertyBlock();
            propertyBlock.SetColor("_Color", StageSystemManager.GetOverlayColor());
            this.m_vfxRenderer.SetPropertyBlock(propertyBlock);
        } 
    }

    public override void OnInitialize() {
        this.Initialize();
    }

    public override void OnRecycled(ManagedGameObject prefab) {
        this.Initialize();
    }

    public override void OnDisabled() {
        this.Disable();
    }

    void Initialize() {
        // Item1 of the look tuple is the sprite array that Animation indexes in rows of eight
        // frames.
        var lookInformation = Singleton<StageSystemManager>.instance.GetLookByType(1);
        m_sprites = lookInformation.Item1;

        // Integer Random.Range excludes its maximum, so this always gives row 1 (sprites 8 to 15)
        // and a start frame of 0 to 7.
        m_damagedIndex = Random.Range(1, 2);
        m_currentIndex = Random.Range(0, 8);

        float xValue = Random.Range(-6.0f, 6.0f);
        this.m_vfxTransform.localPosition = new Vector3(xValue, 0.0f, 0.0f);
        this.m_shadowTransform.localPosition = new Vector3(xValue, 0.0f, 0.0f);

        // A non-negative start x sways right first, a negative one sways left.
        if(xValue >= 0.0f) {
            this.m_state = 1;
        }
        else if(xValue < 0.0f) {
            this.m_state = -1;
        }
        // The enumerators are kept so Disable can stop these exact coroutines.
        this.m_animationCoroutine = this.Animation();
        StartCoroutine(this.m_animationCoroutine);

        this.m_moveCoroutine = this.Move();
        StartCoroutine(this.m_moveCoroutine);
    }

    void Disable() {
        // The null checks let Disable run twice, or before Initialize, without error.
        if(this.m_animationCoroutine != null) {
            StopCoroutine(this.m_animationCoroutine);
            this.m_animationCoroutine = null;
        }

        if(this.m_moveCoroutine != null) {
            StopCoroutine(this.m_moveCoroutine);
            this.m_moveCoroutine = null;
        }
    }

    IEnumerator Animation() {
        while(true) {
            // Incrementing before the modulo wraps frames: 7 becomes 8, then 0, giving sprite
            // index 1*8+0 = 8.
            ++this.m_currentIndex; 
            if (!Util.IsNull(this.m_sprites) && this.m_sprites.Length > 0) {
                m_currentIndex = m_currentIndex % 8;
                m_vfxRenderer.sprite = m_sprites[(this.m_damagedIndex * 8) + this.m_currentIndex];
            }
            yield return this.m_animationWaitDelayWFS;
        }
    }
    IEnumerator Move() {
        while(true) {
            var currentPosition = this.transform.position;
            // Falls at a fixed 21 units per second whatever m_speed is; once y reaches m_minY it
            // jumps back to m_maxY, so the fall loops forever.
            currentPosition.y -= 21.0f * Time.smoothDeltaTime;
            if (currentPosition.y <= this.m_minY) {
                currentPosition.y = this.m_maxY;
            }
            // Depth mostly follows y with a small x tiebreak, e.g. x = 5, y = 2 gives z = 0.205,
            // so lower zombies get smaller z.
            currentPosition.z = currentPosition.x * 0.001f + currentPosition.y * 0.1f;
            this.transform.position = currentPosition;

            if(this.m_state == 1) {
                var length = this.m_speed * Time.smoothDeltaTime;
                Vector3 localPos = this.m_vfxTransform.localPosition;
                // The compound assignment moves x before the comparison; passing
                // m_animationArea.x, the right bound, clamps x there and reverses.
                if ((localPos.x += length) > m_animationArea.x) {
                    localPos.x = m_animationArea.x;
                    m_state = -1;
                }
                m_vfxTransform.localPosition = localPos;
                // The shadow copies the sprite's local position so it stays beneath it.
                m_shadowTransform.localPosition = localPos;
            }
            else if (this.m_state == -1) {
                var length = this.m_speed * Time.smoothDeltaTime;
                Vector3 localPos = this.m_vfxTransform.localPosition;
                // m_animationArea.y serves as the left bound here.
                if ((localPos.x -= length) < m_animationArea.y) {
                    localPos.x = m_animationArea.y;
                    m_state = 1;
                }
                m_vfxTransform.localPosition = localPos;
                m_shadowTransform.localPosition = localPos;
            }
            yield return null;
        }
    }
}
