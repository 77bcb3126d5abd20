/*
 * Runs an endlessly looping DOTween demo that fakes the player's touch to teach how to play. Play
 * pauses the game and loops the tween built by Produce. Produce animates a finger press, a circle
 * pulse and a left-right sweep of a shared predictionPosition. Its OnUpdate moves the cursor and
 * feeds that position to PlayerController.PointerDown. OnButtonClicked kills the loop, releases
 * the forced touch area, resumes the game and hides the screen.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class TutorialHowtoPlayScreen : ManagedGameObject
{
    public RectTransform m_circle;
    public RectTransform m_finger;
    public RectTransform m_transform;
    public Image m_blockLayer;

    private Sequence m_sequence;

    private bool m_visibleLine;
    private bool m_producingStart;
    private bool m_first;
    
    public void Play()
    {
        GameManager.Pause();

        this.m_sequence = DOTween.Sequence();
        // The new sequence is paused before it is filled so it does not start before the loop
        // count is set.
        this.m_sequence.Pause();
        this.m_sequence.Append(this.Produce());

        // -1 loops forever, so the demo repeats until OnButtonClicked kills it.
        this.m_sequence.SetLoops(-1);
        this.m_sequence.Play();
    }

    private void Awake()
    {
    }

    public override void OnInitialize()
    {
        this.Initialize();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        this.Initialize();
    }

    public override void OnDisabled()
    {
        this.Disable();
    }

    private void Initialize()
    {
    }

    private void Disable()
    {
    }

    public void OnButtonClicked()
    {
        // The tween is killed before the player controller lookup, so the demo stops even when no
        // controller is found.
        if(this.m_sequence != null)
        {
            this.m_sequence.Pause();
            this.m_sequence.Kill();
            this.m_sequence = null;
        }

        PlayerController pc = ObjectPoolManager.GetManagedObject<PlayerController>((int)EManagedClassKey.CLASS_PLAYER_CONTROLLER);
        if(Util.IsNull(pc) == true)
            return ;

        // Sends a final pointer event at the zero vector, the same value the demo sends while its
        // line is hidden.
        pc.PointerDown(Vector2.zero);
        TutorialSystemManager.UnComplusionTouchArea();

        GameManager.Resume();

        ActiveSelf = false;
    }

    public Tween Produce()
    {
        PlayerController playerController = ObjectPoolManager.GetManagedObject<PlayerController>((int)EManagedClassKey.CLASS_PLAYER_CONTROLLER);
        if(Util.IsNull(playerController) == true)
            return null;

        // Sweep origin, captured once. Each loop's three moves net to zero, so every loop starts
        // here again.
        Vector2 predictionPosition = this.m_transform.position.XY(); // 최초 위치
        
        Sequence sequence = DOTween.Sequence();
        Sequence subSequence = null;

        // 1. 숨기기 지연
        subSequence = DOTween.Sequence();
        subSequence.AppendInterval(0.3f);
        subSequence.OnComplete(
            delegate ()
            {
                this.m_visibleLine = false;                
                // Finger scale is reset to 1 each loop so the 0.7 press in step 2 always animates
                // from full size.
                this.m_finger.transform.localScale = new Vector2(1.0f, 1.0f);
            }
        );
        sequence.Append(subSequence);

        // 2. 포인터 누름
        sequence.Append(this.m_finger.DOScale(0.7f, 0.5f));

        // 3. 원 사라짐
        subSequence = DOTween.Sequence();
        // Relative scale: the circle shrinks by 0.7 per axis in 0.1s. Step 4 adds the 0.7 back, so
        // its size does not drift across loops.
        subSequence.Append(this.m_circle.DOScale(-0.7f, 0.1f).SetRelative());
        subSequence.OnComplete(
            delegate ()
            { 
                m_circle.gameObject.SetActive(true);
            }
        );
        sequence.Append(subSequence);

        // 4. 원 영역
        subSequence = DOTween.Sequence();
        subSequence.Append(this.m_circle.DOScale(0.7f, 0.5f).SetRelative().SetEase(Ease.OutCirc));
        subSequence.OnComplete(
            delegate () { 
                this.m_visibleLine = true;
                // m_producingStart is never set back to false, so from the first loop's step 4
                // onward OnUpdate drives the player every frame.
                this.m_producingStart = true;
                this.m_circle.gameObject.SetActive(false);

            });
        sequence.Append(subSequence);

        // 5. 스위핑
        sequence.Append(DOTween.To(()=> { return predictionPosition; }, x=> { predictionPosition = x; },  new Vector2(-150.0f, 0.0f), 0.5f).SetRelative().SetEase(Ease.Linear));
        // Sweep trace from origin x: -150 over 0.5s reaches x-150, +300 over 1.0s reaches x+150,
        // and -150 over 0.5s returns to x. This is a constant 300 units per second. A full loop
        // lasts 0.3+0.5+0.1+0.5+2.0+0.1 = 3.5s.
        sequence.Append(DOTween.To(()=> { return predictionPosition; }, x=> { predictionPosition = x; },  new Vector2(300.0f, 0.0f), 1.0f).SetRelative().SetEase(Ease.Linear));
        sequence.Append(DOTween.To(()=> { return predictionPosition; }, x=> { predictionPosition = x; },  new Vector2(-150.0f, 0.0f), 0.5f).SetRelative().SetEase(Ease.Linear));

        // 6. 숨기기 지연 2
        sequence.Append(DOTween.Sequence().AppendInterval(0.1f).OnComplete(() => { }));

        sequence.OnUpdate(
            delegate() { 
                // 1. 포인터 설정
                if(this.m_producingStart == true)
                {
                    // 1. 마우스 끄기
                    if(this.m_visibleLine == false)
                    {
                        // While the line is hidden, the fake touch is sent at the zero vector
                        // rather than at the cursor.
                        playerController.PointerDown(Vector2.zero);
                    }
                    else
                    {
                        // predictionPosition is a world position, so it is converted to screen
                        // space before it is passed as a pointer.
                        Vector3 mouseScreenPosition = Camera.main.WorldToScreenPoint(predictionPosition);
                        playerController.PointerDown(mouseScreenPosition);
                    }
                }

                // Runs every frame, even before m_producingStart, so the cursor follows the sweep.
                // The Vector2 result sets z to 0.
                this.m_transform.position = predictionPosition + new Vector2(-7.5f, 0.0f);// 커서의 anchor위치 기준으로 이동하게끔 한다.
                }
        );

        return sequence;
    }
}
