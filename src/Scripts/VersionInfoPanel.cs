/*
 * Panel that shows version info text and a button. Callers set the info and button fonts, sizes
 * and text and choose whether the close button is visible. Close hides the panel. Store opens the
 * game's store page and then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class VersionInfoPanel : ManagedGameObject 
{
    public GameObject m_closeButton;
    public GameObject m_storeButton;

    public Text m_infoText;
    public Text m_buttonText;

    public override void OnInitialize()
    {
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
    }

    public override void OnDisabled()
    {
    }

    /// <summary>
    /// Font, size and text are set together on the info label, so one call fully restyles it.
    /// </summary>
    public void SetInfoContent(Font font, int textSize, string info)
    {
        this.m_infoText.font = font;
        this.m_infoText.fontSize = textSize;
        this.m_infoText.text = info;
    }

    /// <summary>
    /// Same as SetInfoContent but applied to the store button's label.
    /// </summary>
    public void SetButtonContent(Font font, int textSize, string info)
    {
        this.m_buttonText.font = font;
        this.m_buttonText.fontSize = textSize;
        this.m_buttonText.text = info;
    }

    public void SetVisibleCloseButton(bool flag)
    {
        // Lets callers hide the close button, which leaves only the store button to dismiss the
        // panel.
        this.m_closeButton.SetActive(flag);
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    public void OnClickStore()
    {
        // 플레이 스토어로 이동
        Application.OpenURL("market://details?id=com.example.game");
        // The panel hides right after the store request, as it does in OnClickClose.
        gameObject.SetActive(false);
    }
}
