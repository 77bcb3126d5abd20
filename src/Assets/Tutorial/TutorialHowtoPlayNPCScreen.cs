/*
 * Plays a scripted finger demo of aiming and firing. Produce builds a DOTween timeline that
 * shrinks the finger, pulses a circle, then sweeps a world position left, right and left again.
 * Its update handler feeds that position, in screen space, to the pooled PlayerController as a
 * held pointer and records it in shootPoint. Play wraps the timeline and, when it completes, fires
 * a forced shot at the last recorded point and hides the screen. Tween callbacks set the flags
 * m_producingStart and m_visibleLine, and the update handler reads them.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TutorialHowtoPlayNPCScreen : ManagedGameObject
{
    public RectTransform m_circle;
    public RectTransform m_finger;
    public RectTransform m_transform;

    void Awake()
    {
    }

    private Sequence m_sequence;

    public void Play()
    {
        m_sequence = DOTween.Sequence();
        // Created paused so the produced timeline is attached before it starts running.
        m_sequence.Pause();

        m_sequence.Append(Produce());

        m_sequence.OnComplete(() =>
        {
            TutorialSystemManager.ForcedShoot(shootPoint);
            ReleaseTutorial();
        });

        m_sequence.Play();
    }

    Vector2 shootPoint;

    public override void OnInitialize()
    {
        Initialize();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        Initialize();
    }

    public override void OnDisabled()
    {
        Disable();
    }

    private void Initialize()
    {
        // Reset so that a recycled screen leaves the pointer alone until the circle pulse
        // finishes.
        m_visibleLine = false;
        m_producingStart = false;
        Image finger = m_finger.GetComponent<Image>();
        // Restores full alpha, since the last step of Produce fades the finger to 0.
        finger.color = new Color(finger.color.r, finger.color.g, finger.color.b, 1f);
    }
    private void Disable()
    {
    }

    public Tween Produce()
    {
        PlayerController _playerController = ObjectPoolManager.GetManagedObject<PlayerController>();

        if (_playerController == null)
        {
            return null;
        }


        // Start of the sweep; the tweens below move this position relative to this point.
        Vector2 _predictionPosition = m_transform.position.XY();

        var sequence = DOTween.Sequence();


        Sequence flashSequence = DOTween.Sequence();
        flashSequence.AppendInterval(0.3f);
        flashSequence.OnComplete(() =>
        {
            m_visibleLine = false;
            m_finger.transform.localScale = new Vector2(1.0f, 1.0f);
        });

        sequence.Append(flashSequence);
        sequence.Append(m_finger.DOScale(0.7f, 0.5f));

        flashSequence = DOTween.Sequence();
        // The relative -0.7 here and the relative +0.7 below shrink the circle and then grow it
        // back to its original scale.
        flashSequence.Append(m_circle.DOScale(-0.7f, 0.1f).SetRelative(true));
        flashSequence.OnComplete(() =>
        {

            m_circle.gameObject.SetActive(true);
        });
        sequence.Append(flashSequence);

        flashSequence = DOTween.Sequence();
        flashSequence.Append(m_circle.DOScale(0.7f, 0.5f).SetRelative(true).SetEase(Ease.OutCirc));
        flashSequence.OnComplete(() =>
        {
            m_visibleLine = true;
            m_producingStart = true;
            m_circle.gameObject.SetActive(false);
        });
        sequence.Append(flashSequence);


        // X moves of -150, +300 and -420, lasting 0.5, 1.0 and 1.2 s, end 270 units left of the
        // start after 2.7 s.
        sequence.Append(DOTween.To(() => _predictionPosition, x => _predictionPosition = x, new Vector2(-150.0f, 0.0f), 0.5f).SetRelative(true).SetEase(Ease.Linear));
        sequence.Append(DOTween.To(() => _predictionPosition, x => _predictionPosition = x, new Vector2(300.0f, 0.0f), 1.0f).SetRelative(true).SetEase(Ease.Linear));
        sequence.Append(DOTween.To(() => _predictionPosition, x => _predictionPosition = x, new Vector2(-420.0f, 0.0f), 1.2f).SetRelative(true).SetEase(Ease.Linear));
        // The finger pauses 0.3 s, grows to 1.3 while fading out, then holds 0.2 s before
        // OnComplete fires the shot.
        sequence.Append(DOTween.Sequence().AppendInterval(0.3f).Append(m_finger.DOScale(1.3f, 0.5f)).Join(m_finger.GetComponent<Image>().DOFade(0f, 0.5f)).AppendInterval(0.2f));

        sequence.OnUpdate(() =>
        {
            if (m_producingStart)
            {
                if (!m_visibleLine)
                {
                    _playerController.PointerDown(Vector2.zero);
                }
                else
                {
                    // Kept in screen pixels, and that screen point is what ForcedShoot later
                    // receives.
                    Vector3 worldPositionToScreen = Camera.main.WorldToScreenPoint(_predictionPosition);
                    _playerController.PointerDown(worldPositionToScreen);

                    shootPoint = worldPositionToScreen;
                }
            }

            // The screen follows the sweep, offset 7.5 units to the left of it.
            m_transform.position = _predictionPosition + new Vector2(-7.5f, 0.0f);
        });
        
        return sequence;
    }

    private void ReleaseTutorial()
    {
        if (m_sequence != null)
        {
            m_sequence.Pause();
            // This runs from the timeline's own OnComplete, so the finished timeline is discarded
            // here.
            m_sequence.Kill();
            m_sequence = null;
        }

        PlayerController _playerController = ObjectPoolManager.GetManagedObject<PlayerController>();

        if (_playerController == null)
        {
            return;
        }

        ActiveSelf = false;
    }
    private bool m_visibleLine;
    private bool m_producingStart;
}
