using UnityEngine;
using Xunit;

public class BootTests
{
    // J1: boot loads every table, writes the first-run defaults of csv_player_default_data row 1 and reaches the title.
    [Fact]
    public void BootWritesTheDefaultsAndReachesTheTitle()
    {
        // Boot starts on a fresh PlayerPrefs file, so the first-run defaults are written.
        Play.Boot();

        string screen = Play.Do("wait 2", "screen");

        Assert.Contains("scene Title", screen);
        // 300 gold and 10 gems come from csv_player_default_data row 1. Gems are also stored as
        // the string "10".
        Assert.Contains("m_currency: 300", screen);
        Assert.Contains("m_gems: 10", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerLevel"));
        Assert.Equal("10", PlayerPrefs.GetString("PlayerGems"));
        // The starting rifle 1_1 is owned at level 1 from the first run.
        Assert.Equal(1, PlayerPrefs.GetInt("1_1_upgrade_level"));
        // The default language is 2. Choosing Japanese in the next test gives 3.
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerLanguage"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCurrentClearTutorial"));
    }

    // J41: a second start on the same PlayerPrefs file keeps what the first one changed.
    [Fact]
    public void ASecondStartKeepsChangedValues()
    {
        // Boot returns the PlayerPrefs file it used. Passing it to Boot again restarts on the same
        // file.
        string prefs = Play.Boot();
        Play.Do("wait 2", "tap TitleGUIManager.ShowSettingPanel", "tap TitleGUIManager.OnBGMOff", "tap TitleGUIManager.OnLanguageScroll", "tap Button[JapaneseButton].onClick");

        Play.Boot(prefs);
        Play.Do("wait 2");

        // Both the stored value and the value PlayerManager loads must survive the restart.
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerBgmSound"));
        Assert.Equal(3, PlayerManager.instance.language);
        Assert.Equal(0, PlayerManager.instance.bgmSound);
    }
}
