/*
 * Steps the player through a series of guide buttons while the game is paused. Initialize loads
 * localized text, rewires every button to OnButtonClicked, shows the first guide and pauses the
 * game. Each click hides the blinking hint, advances the index and shows the next guide. After the
 * last guide the game resumes, guiding is switched off in TutorialSystemManager and this object
 * goes back through ObjectPoolManager. WaitSec makes the current button interactable and fades the
 * hint in after one second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class GameStartGuide : ManagedGameObject
{
    public GameObject[] m_guidesTop;

    public Button[] m_guides;

    public Image m_touchToNext;

    private int m_guideIndex;

    // Use this for initialization
    void Awake()
    {
    }


    public override void OnDisabled()
    {
    }

    public override void OnInitialize()
    {
        Initialize();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        Initialize();
    }

    public void OnButtonClicked()
    {
        // Stops the hint's running fade and makes it transparent until WaitSec fades it in again.
        m_touchToNext.DOPause();
        m_touchToNext.DOKill();
        m_touchToNext.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

        ++m_guideIndex;

        // With 3 guides, the third click raises the index to 3, which ends the guide instead of
        // showing a fourth.
        if (m_guideIndex >= m_guides.Length)
        {
            GameManager.Resume();
            TutorialSystemManager.SetGuidable(false);
            ObjectPoolManager.Destroy(this);
            return;
        }

        TurnOn(m_guideIndex);
        StartCoroutine(WaitSec());
    }

    private void Initialize()
    {
        m_guideIndex = 0;
        InitializeTexts();
        // Listeners are cleared before being added so that recycling does not stack duplicate
        // click handlers.
        RemoveEvents();
        AddEvents();
        TurnOn(m_guideIndex);

        GameManager.Pause();
        StartCoroutine(WaitSec());
    }

    private void TurnOn(int index)
    {
        for (int i = 0; i < m_guides.Length; ++i)
        {
            if (i == index)
            {
                m_guides[i].gameObject.SetActive(true);
                // The hint keeps its x and sits 125 units above the top marker of the shown guide.
                m_touchToNext.transform.position = new Vector2(m_touchToNext.transform.position.x, m_guidesTop[i].transform.position.y + 125.0f);
            }
            else
            {
                m_guides[i].gameObject.SetActive(false);
            }
        }
    }


    private void AddEvents()
    {
        for (int i = 0; i < m_guides.Length; ++i)
        {
            m_guides[i].onClick.AddListener(OnButtonClicked);
        }
    }

    private void RemoveEvents()
    {
        for (int i = 0; i < m_guides.Length; ++i)
        {
            m_guides[i].onClick.RemoveAllListeners();
        }
    }

    private void InitializeTexts()
    {
        for (int i = 0; i < m_guides.Length; ++i)
        {
            // Guide i reads the font size and text stored at language entry LANGUAGE_GUIDE_SCRIPT
            // + i.
            m_guides[i].GetComponentInChildren<Text>(true).fontSize = LanguageManager.GetSize(Constants.LANGUAGE_GUIDE_SCRIPT + i, PlayerManager.instance.language);
            m_guides[i].GetComponentInChildren<Text>(true).font = LanguageManager.GetFont(PlayerManager.instance.language);
            m_guides[i].GetComponentInChildren<Text>(true).text = LanguageManager.GetLanguageData(Constants.LANGUAGE_GUIDE_SCRIPT + i, PlayerManager.instance.language);
        }
    }

    IEnumerator WaitSec()
    {
        yield return new WaitForSeconds(1.0f);
        m_guides[m_guideIndex].GetComponent<Button>().interactable = true;
        m_touchToNext.DOFade(1.0f, 1.0f).SetEase(Ease.Linear);
    }

}
