/*
 * Plays an intro story as one DOTween timeline built in Start, then lets a button move on to the
 * Game scene. After a 2-second fade from black, sprites cross-fade one by one while script lines
 * fade in and out alongside them. The last sprite waits for both tracks, then the button text
 * fades in and enables the scene change. Tapping earlier briefly speeds up every tween. Each
 * line's text, font and size come from LanguageManager for the player's language, keyed by the ids
 * in m_scripts.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Eppy;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoryManager : Singleton<StoryManager>
{
    public Image m_currImage;
    public Image m_nextImage;

    public Image m_fadeImage;
    public Button m_nextButton;
    public Text m_nextButtonText;

    public Text m_scriptText;

    public List<Sprite> m_sprites;
    public List<int> m_scripts;
    
    private int m_currentSpriteIndex;
    private int m_currentScriptIndex;

    private bool m_nextSceneEnabled;

    // Use this for initialization
    void Start()
    {
        this.m_currentSpriteIndex = 0;
        this.m_currentScriptIndex = 0;
        this.m_nextSceneEnabled = false;

        Sequence _sequence = DOTween.Sequence();
        
        _sequence.Append(this.m_fadeImage.DOFade(0.0f, 2.0f));

        Sequence _spriteSequence = DOTween.Sequence();
        // Runs Count−2 cross-fades, starting from whatever sprite m_nextImage already holds. After
        // each fade, that sprite moves to m_currImage, and the sprite at index+1 is loaded into
        // m_nextImage and hidden. With 4 sprites, i takes the values 1 and 2, so the index ends at
        // 2 with sprite 3 queued for the final fade.
        for (int i = 1; i < this.m_sprites.Count - 1; ++i)
        {
            Sequence _sprite = DOTween.Sequence();
            _sprite.AppendInterval(1.0f);
            _sprite.Append(this.m_nextImage.DOFade(1.0f, 1.0f));
            _sprite.OnComplete(() =>
            {
                this.m_currentSpriteIndex = ++m_currentSpriteIndex;
                this.m_currImage.sprite = this.m_nextImage.sprite;
                this.m_nextImage.sprite = this.m_sprites[m_currentSpriteIndex + 1];

                this.m_nextImage.color = new Color(1, 1, 1, 0);
            });

            _spriteSequence.Append(_sprite);
        }

        _sequence.Append(_spriteSequence);

        Sequence _scriptSequence = DOTween.Sequence();
        Sequence _scriptFadeInSequence = DOTween.Sequence();
        // Sets the first line, at m_currentScriptIndex 0, just as its fade-in starts.
        _scriptFadeInSequence.OnStart(() =>
        {
            Tuple<Font, int, string> _script = this.InternalGetScriptByLanguageScripts(m_currentScriptIndex);
            if (!Util.IsNull(_script))
            {
                this.m_scriptText.font = _script.Item1;
                this.m_scriptText.fontSize = _script.Item2;
                this.m_scriptText.text = _script.Item3;
            }
        });

        _scriptFadeInSequence.Append(this.m_scriptText.DOFade(1.0f, 0.5f));
        _scriptSequence.Append(_scriptFadeInSequence);
        // Each pass holds a line for 2.8 s, fades it out, advances the index and fades the next
        // line in, taking 3.8 s. With 3 scripts every line is shown, and the track lasts 0.5 + 2 ×
        // 3.8 = 8.1 s.
        for (int i = 0; i < this.m_scripts.Count - 1; ++i)
        {
            Sequence _script = DOTween.Sequence();
            _script.AppendInterval(2.8f);
            _script.Append(this.m_scriptText.DOFade(0.0f, 0.5f));
            _script.OnComplete(() =>
            {
                this.m_currentScriptIndex = ++m_currentScriptIndex;
                Tuple<Font, int, string> _targetScript = this.InternalGetScriptByLanguageScripts(m_currentScriptIndex);
                if (!Util.IsNull(_targetScript))
                {
                    this.m_scriptText.font = _targetScript.Item1;
                    this.m_scriptText.fontSize = _targetScript.Item2;
                    this.m_scriptText.text = _targetScript.Item3;
                }
            });

            _scriptSequence.Append(_script);

            _script = DOTween.Sequence();
            _script.Append(this.m_scriptText.DOFade(1.0f, 0.5f));
            _scriptSequence.Append(_script);
        }

        // Join starts the script track at the same time as the sprite track instead of after it.
        _sequence.Join(_scriptSequence);


        Sequence _lastSpriteSequence = DOTween.Sequence();
        _lastSpriteSequence.AppendInterval(1.0f);
        _lastSpriteSequence.Append(this.m_nextImage.DOFade(1.0f, 1.0f));
        _lastSpriteSequence.OnComplete(() =>
        {
            this.m_currImage.sprite = this.m_nextImage.sprite;
            this.m_nextImage.color = new Color(1, 1, 1, 0);
        });

        // Append places this after the longer of the two parallel tracks.
        _sequence.Append(_lastSpriteSequence);

        _sequence.AppendInterval(2.0f);

        Sequence _nextButtonFadeinSequence = DOTween.Sequence();
        _nextButtonFadeinSequence.Append(this.m_nextButtonText.DOFade(1.0f, 1.0f));
        _nextButtonFadeinSequence.OnComplete(() =>
        {
            this.m_nextSceneEnabled = true;
        });

        _sequence.Append(_nextButtonFadeinSequence);
    }

    public void OnNextButton()
    {
        if (this.m_nextSceneEnabled)
        {
            Sequence _sequence = DOTween.Sequence();
            _sequence.Append(this.m_fadeImage.DOFade(1.0f, 2.0f));
            _sequence.OnComplete(() =>
            {
                // Runs after a 2-second fade to black.
                ObjectPoolManager.Purge();
                SceneManager.LoadScene("Game");
            });
        }
        else
        {
            // Sets the global DOTween time scale to 5 for a 1 s interval, which that same scale
            // shortens to about 0.2 s of real time. The button stays disabled meanwhile, so taps
            // cannot stack.
            DOTween.Sequence()
                .Append(DOTween.Sequence().AppendInterval(0.01f)
                .OnComplete(() =>
                {
                    DOTween.timeScale = 5.0f;
                    this.m_nextButton.enabled = false;
                }))
                .AppendInterval(1.0f)
                .Append(DOTween.Sequence().AppendInterval(0.01f)
                .OnComplete(() =>
                {
                    DOTween.timeScale = 1.0f;
                    this.m_nextButton.enabled = true;
                }));
        }
    }

    private Font InternalGetFontByLanguageScripts()
    {
        return LanguageManager.GetFont(PlayerManager.instance.language);
    }

    private int InternalGetFontSizeByLanguageScripts(int index)
    {
        return LanguageManager.GetSize(index, PlayerManager.instance.language);
    }

    private string InternalGetMessageByLanguageScripts(int index)
    {
        return LanguageManager.GetLanguageData(index, PlayerManager.instance.language);
    }

    private Tuple<Font, int, string> InternalGetScriptByLanguageScripts(int index)
    {
        // Each value in m_scripts is an id passed to LanguageManager, and index picks which one.
        // An index past the list's end throws.
        return new Tuple<Font, int, string>(this.InternalGetFontByLanguageScripts(), this.InternalGetFontSizeByLanguageScripts(this.m_scripts[index]), this.InternalGetMessageByLanguageScripts(this.m_scripts[index]));
    }
}
