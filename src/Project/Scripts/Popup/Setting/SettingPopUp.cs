/*
 * Shows the current language by its own name, relocalizes five setting labels for it, and opens or
 * closes the language list's scroll view. The lifecycle overrides and Awake take no action.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPopUp : ManagedGameObject
{
    public GameObject m_languageList;
    public GameObject m_languageScroll;
    public GameObject m_logoutButton;

    public Image m_arrow;

    public Text m_currentLanguage;
    public Text m_warming;
    public Text m_backup;
    public Text m_load;
    public Text m_backupInfo;
    public Text m_restoreInfo;

    void Awake()
    {

    }

    public override void OnDisabled()
    {
        
    }

    public override void OnInitialize()
    {
        
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {

    }

    public void EnableLogoutButton(bool enable)
    {

    }

    public void SetCurrentLanguage(int language)
    {
        // Only the Korean, English and Japanese codes are handled; any other code leaves the name
        // and the labels unchanged.
        if (language == Constants.LANGUAGE_REGION_KR)
        {
            m_currentLanguage.text = "한글";
            SetWarning(language);
        }
        else if (language == Constants.LANGUAGE_REGION_EN)
        {
            m_currentLanguage.text = "english";
            SetWarning(language);
        }
        else if (language == Constants.LANGUAGE_REGION_JP)
        {
            m_currentLanguage.text = "日本語";
            SetWarning(language);
        }
    }

    public void ClickLanguageScroll()
    {
        // Uses activeSelf, the object's own flag, so a click flips it whether or not a parent is
        // hidden.
        m_languageScroll.SetActive(!m_languageScroll.activeSelf);
    }

    public void ClearClickLanguageScroll()
    {
        // Closes the scroll view whatever its current state.
        m_languageScroll.SetActive(false);
    }

    private void SetWarning(int language)
    {
        // Each label takes the language's font and the size and text stored under its index; the
        // restore-info label uses LANGUAGE_INDEX_RESTORE.
        m_warming.font = LanguageManager.GetFont(language);
        m_warming.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_SETTING_BOTTOM, language);
        m_warming.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_SETTING_BOTTOM, language);
        m_backup.font = LanguageManager.GetFont(language);
        m_backup.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_SETTING_BACKUP, language);
        m_backup.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_SETTING_BACKUP, language);
        m_load.font = LanguageManager.GetFont(language);
        m_load.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_SETTING_LOAD, language);
        m_load.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_SETTING_LOAD, language);
        m_backupInfo.font = LanguageManager.GetFont(language);
        m_backupInfo.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_SETTING_BACKUP_INFO, language);
        m_backupInfo.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_SETTING_BACKUP_INFO, language);
        m_restoreInfo.font = LanguageManager.GetFont(language);
        m_restoreInfo.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_RESTORE, language);
        m_restoreInfo.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_RESTORE, language);
    }
}
