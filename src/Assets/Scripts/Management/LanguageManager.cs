/*
 * Holds three lookup tables supplied through the static setters and answers localized text,
 * font-size and font queries by table index and language code. Pause tips are indirect: a tip
 * index maps to a language index, which is then looked up in the language table. Static getters
 * fall back to 0 tips, size 1 or null when no instance exists, and the internal lookups fall back
 * to an empty string or size 1 for unknown keys. The object survives scene loads, so the tables
 * are set once and reused.
 */
using System;
using System.Collections.Generic;

using Eppy;
using UnityEngine;

public class LanguageManager : Singleton<LanguageManager>
{
    /// <summary>
    /// Each table is read without a null check, so its setter must run before any getter that uses
    /// it.
    /// </summary>
    Dictionary<int, Font> m_managedFonts;
    Dictionary<int, LanguageDataProperties> m_languageData;
    Dictionary<int, PauseTipProperties> m_pauseTip;

	public static void SetManagedFonts(Dictionary<int, Font> managedFonts) { Singleton<LanguageManager>.instance?.InternalSetManagedFonts(managedFonts); }
	public static void SetManagedLanguageData(Dictionary<int, LanguageDataProperties> languageData) { Singleton<LanguageManager>.instance?.InternalSetManagedLanguageData(languageData); }
	public static void SetPauseTip(Dictionary<int, PauseTipProperties> pauseTip) { Singleton<LanguageManager>.instance?.InternalSetPauseTip(pauseTip); }
    public static int GetPauseTipCount() { 
		if(Singleton<LanguageManager>.instance == null)
			return 0x00;
		return Singleton<LanguageManager>.instance.InternalGetPauseTipCount(); }
	public static int GetPauseTipSize(int index, int language) { 
		if(Singleton<LanguageManager>.instance == null)
			return 0x01;
		return Singleton<LanguageManager>.instance.InternalGetPauseTipSize(index, language); }
    public static string GetPauseTip(int index, int language) { return Singleton<LanguageManager>.instance?.InternalGetPauseTip(index, language); }
	public static string GetLanguageData(int index, int language) { return Singleton<LanguageManager>.instance?.InternalGetLanguageData(index, language); }
	public static Font GetFont(int language) { return Singleton<LanguageManager>.instance?.InternalGetFont(language); }
	public static int GetSize(int index, int language) { 
		if(Singleton<LanguageManager>.instance == null)
			return 0x01;
		return Singleton<LanguageManager>.instance.InternalGetSize(index, language); }

	protected override void Awake () {
		base.Awake();
		DontDestroyOnLoad(this);
    }
	/// <summary>
	/// Goes through the singleton instance rather than this object, returning 1 if none exists.
	/// </summary>
	private int InternalGetSize(int index, int language) {
		if(Singleton<LanguageManager>.instance == null)
			return 0x01;
		return Singleton<LanguageManager>.instance.InternalGetFontSize(index, language); }
	Font InternalGetFont(int language) {
        Font resultValue = null;
        bool isOk = m_managedFonts.TryGetValue(language, out resultValue);
        if(isOk == true)
            return resultValue;
        return null;
    }

	private void InternalSetManagedFonts(Dictionary<int, Font> managedFonts) {
        m_managedFonts = managedFonts;
    }

    private void InternalSetManagedLanguageData(Dictionary<int, LanguageDataProperties> languageData) {
        m_languageData = languageData;
    }

    private void InternalSetPauseTip(Dictionary<int, PauseTipProperties> pauseTip) {
        m_pauseTip = pauseTip;
    }

    private int InternalGetPauseTipCount() {
        return m_pauseTip.Count;
    }

    /// <summary>
    /// A missing tip gives size 1. A found tip is sized by its language index, so tips share sizing
    /// with plain language entries.
    /// </summary>
    int InternalGetPauseTipSize(int index, int language) {
        int ResultSize = 1;
        PauseTipProperties resultValue = default(PauseTipProperties);
        bool isOk = m_pauseTip.TryGetValue(index, out resultValue);
        if(isOk == true) {
            ResultSize = InternalGetSize(resultValue.m_languageIndex, language);
			return ResultSize;
		}
        return 1;
    }

	string InternalGetPauseTip(int index, int language) {
        string resultText = "";
        PauseTipProperties resultValue = default(PauseTipProperties);
        bool isOk = m_pauseTip.TryGetValue(index, out resultValue);
        if(isOk == true) {
            resultText = InternalGetLanguageData(resultValue.m_languageIndex, language);
            return resultText;
        }
        return resultText;
    }

    /// <summary>
    /// Only the KR, EN and JP codes pick a column; any other code gives an empty string. Literal
    /// backslash-n pairs in the stored text become real line breaks.
    /// </summary>
    private string InternalGetLanguageData(int index, int language) {
        string resultText = "";
        LanguageDataProperties resultValue = default(LanguageDataProperties);
        bool isOk = m_languageData.TryGetValue(index, out resultValue);
        if(isOk == true) {
            if(language == Constants.LANGUAGE_REGION_KR) resultText = resultValue.m_kr;
            else if(language == Constants.LANGUAGE_REGION_EN) resultText = resultValue.m_en;
            else if(language == Constants.LANGUAGE_REGION_JP) resultText = resultValue.m_jp;
            resultText = resultText.Replace("\\n", "\n");
            return resultText;
        }
        return resultText;
    }

	/// <summary>
	/// Uses the same column choice as the text lookup, but an unknown language or a missing entry
	/// yields size 1.
	/// </summary>
	int InternalGetFontSize(int index, int language) {
        int resultSize = 1;
        LanguageDataProperties resultValue = default(LanguageDataProperties);
        bool isOk = m_languageData.TryGetValue(index, out resultValue);
        if(isOk == true) {
            if(language == Constants.LANGUAGE_REGION_KR) resultSize = resultValue.m_krSize;
            else if(language == Constants.LANGUAGE_REGION_EN) resultSize = resultValue.m_enSize;
            else if(language == Constants.LANGUAGE_REGION_JP) resultSize = resultValue.m_jpSize;
            return resultSize;
        }
        return resultSize;
    }
}
