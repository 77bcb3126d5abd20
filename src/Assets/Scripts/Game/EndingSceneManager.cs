/*
 * Plays the ending screen's fade-in and, on a screen touch, fades back out and loads the title
 * scene. Start builds a DOTween sequence that clears the full-screen fade image while the script
 * text fades in. OnScreenTouch is guarded by m_isLoading, so it acts once: it kills that sequence,
 * tweens the fade image back to opaque, then loads "Title" when the tween completes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class EndingSceneManager : MonoBehaviour
{
    public Image m_fadeImage;
    public Text m_scriptText;

    /// <summary>
    /// Kept so a touch can stop the opening tweens before the fade image is driven in the other
    /// direction.
    /// </summary>
    private Sequence m_openingSeq;
    /// <summary>
    /// Set on the first touch and never cleared, so later touches are ignored until the scene
    /// changes.
    /// </summary>
    private bool m_isLoading;

    private void Start()
    {
        Sequence mySeq = DOTween.Sequence();

        var fadeEffect = m_fadeImage.DOFade(0, 2f);

        var scriptSeq = DOTween.Sequence();
        scriptSeq.AppendInterval(1f);
        scriptSeq.Append(m_scriptText.DOFade(1, 0.5f));

        mySeq.Append(fadeEffect);
        // Join starts scriptSeq together with the image fade, so the text fades in from 1s to 1.5s
        // while the image clears over 0–2s.
        mySeq.Join(scriptSeq);
        m_openingSeq = mySeq;
    }

    public void OnScreenTouch()
    {
        if (m_isLoading)
            return;
        m_isLoading = true;
        // Killing first stops the opening fade from still pushing the same image's alpha toward 0
        // while the new tween pushes it to 1.
        m_openingSeq.Kill();

        var loadingSeq = DOTween.Sequence();
        loadingSeq.Append(m_fadeImage.DOFade(1f, 2f));
        loadingSeq.OnComplete(() =>
        {
            SceneManager.LoadScene("Title");
        });
    }
}
