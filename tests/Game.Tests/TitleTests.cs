using DG.Tweening;
using UnityEngine;
using Xunit;

// From boot to the title screen and its jobs (issue 6), through the title as the host joins it.
public class TitleTests
{
    // J2: on a Korean device the terms are shown over the title's buttons; one tick keeps them, both ticks hide them, keep the
    // agreement and sign in.
    [Fact]
    public void KoreanDeviceAcceptsTheTermsWithBothTicks()
    {
        Play.Boot(language: SystemLanguage.Korean);
        // Two seconds for the title to come up before the panel is read.
        Assert.Contains("panel TitleGUIManager/TermsOfServicePanel", Play.Do("wait 2", "screen"));

        // With only the top tick the panel stays, covers the start button, and nothing is saved.
        string top = Play.Run("tap TermsOfServicePopUp.OnClickTopAgree", "tap TitleGUIManager.GameStart", "screen");
        Assert.Contains("panel TitleGUIManager/TermsOfServicePanel", top);
        Assert.Contains("the button is covered", top);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerTermsOfService"));

        string both = Play.Run("tap TermsOfServicePopUp.OnBottomClickAgree", "screen");
        Assert.DoesNotContain("panel TitleGUIManager/TermsOfServicePanel", both);
        // The sign-in comes with the agreement, not after the first tick.
        Assert.Contains("Social: signed in", both);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerTermsOfService"));
    }

    // Other languages agree to the terms without showing them.
    [Fact]
    public void OtherLanguagesAgreeWithoutThePanel()
    {
        Play.Boot(language: SystemLanguage.Japanese);

        Assert.DoesNotContain("TermsOfServicePanel", Play.Do("wait 2", "screen"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerTermsOfService"));
    }

    // J4, J5: start on a first run goes to the story; next while it plays speeds it up five times for a second; once
    // it is over, next goes to the game.
    [Fact]
    public void StorySkipsFasterThenGoesToTheGame()
    {
        Play.Boot();
        Play.Do("wait 2", "tap TitleGUIManager.GameStart", "wait 4", "tap StoryManager.OnNextButton", "wait 0.1");
        // Read 0.1 s after next: the story's tweens run five times fast.
        Assert.Equal(5f, DOTween.timeScale);

        string story = Play.Do("wait 1", "screen");
        // A second later the speed is back to 1 and the story still plays.
        Assert.Equal(1f, DOTween.timeScale);
        Assert.Contains("scene Story", story);

        // 25 more seconds reach the story's end; next then loads the game, whose first script line
        // is read.
        string end = Play.Do("wait 25", "screen", "tap StoryManager.OnNextButton", "wait 3", "screen");
        Assert.Contains("m_scriptText: Grab a gun.", end);
        Assert.Contains("scene Game", end);
    }

    // J31: sound off and on in the settings is kept and stops or plays the music.
    [Fact]
    public void SoundSettingIsKeptAndApplied()
    {
        Play.Boot();
        // With both sounds off, both flags are saved as 0 and the music stops.
        Play.Do("wait 2", "tap TitleGUIManager.ShowSettingPanel", "tap TitleGUIManager.OnBGMOff", "tap TitleGUIManager.OnEffectSoundOff");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerBgmSound"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerEffectSound"));
        Assert.False(SoundManager.instance.m_bgmAudioSource.isPlaying);

        // Only the music is switched back on.
        Play.Do("tap TitleGUIManager.OnBGMOn");
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerBgmSound"));
        Assert.True(SoundManager.instance.m_bgmAudioSource.isPlaying);
    }

    // J32: a new language is kept and the settings and the rebuilt armory show it.
    [Fact]
    public void LanguageChangeIsKeptAndShown()
    {
        Play.Boot();
        Assert.Contains("m_backup: Back up", Play.Do("wait 2", "tap TitleGUIManager.ShowSettingPanel", "screen"));

        // Korean is saved as language 1.
        string settings = Play.Do("tap TitleGUIManager.OnLanguageScroll", "tap Button[KoreanButton].onClick", "screen");
        Assert.Contains("m_backup: 백업", settings);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerLanguage"));

        // The armory is opened after the change, so its text shows the new language.
        Assert.Contains("m_tipDamageTitle: 공격력", Play.Do("tap TitleGUIManager.HideSettingPanel", "tap TitleGUIManager.ShowArmoryPanel", "screen"));
    }

    // J35 (title part): the Facebook button and More Games open their pages.
    [Fact]
    public void LinksOpenTheirPages()
    {
        Play.Boot();

        string output = Play.Run("wait 2", "tap TitleGUIManager.OnClickedFacebookButton", "tap OpenMoreGames.OnClicked");

        // The pages are checked by the URLs the host logs.
        Assert.Contains("OpenURL: http://advert.example/?event=201708232089374", output);
        Assert.Contains("OpenURL: http://more-games.example/", output);
    }

    // Plays WAVE 5 from the title, killing each zombie as it comes, until its clear panel has shown.
    static string ClearWave5()
    {
        // Four stages cleared, so the stage played is WAVE 5; level 30 as in the stage tests.
        Play.StartStage(("PlayerCurrentClearStage", 4), ("PlayerLevel", 30));
        string screen = "";
        // 120 rounds of 0.5 s cap the play at a minute.
        for (int i = 0; i < 120 && !screen.Contains("ClearPanel"); i++)
        {
            Play.KillEveryZombie();
            screen = Play.Do("wait 0.5", "screen");
        }
        // Four seconds for the panel's animation and the review question to come up.
        return Play.Do("wait 4", "screen");
    }

    // J35 (game part): clearing WAVE 5 asks for a review; its yes opens the store page. The back key closes the question
    // and leaves the clear panel up.
    [Fact]
    public void Wave5ClearAsksForAReview()
    {
        string screen = ClearWave5();
        // The question's right button is the yes.
        string output = Play.Run("tap Button[m_doubleRightButton].onClick");

        Assert.Contains("ClearPanel/m_currentStage: WAVE 5", screen);
        Assert.Contains("m_infoText: Enjoying the game? Please leave a review!", screen);
        Assert.Contains("OpenURL: market://details?id=com.example.game", output);

        // A second clear of WAVE 5 asks again, for the back key check.
        Assert.Contains("Enjoying the game?", ClearWave5());
        string back = Play.Do("key escape", "wait 3", "screen");
        Assert.DoesNotContain("Enjoying the game?", back);
        Assert.Contains("panel GameGUIManager/ClearPanel", back);
    }

    // J36 (title part): the back key closes settings, shop and armory (after its tips), then asks to quit;
    // back closes the question, yes quits.
    [Fact]
    public void BackKeyClosesPanelsThenAsksToQuit()
    {
        Play.Boot();
        Assert.DoesNotContain("panel TitleGUIManager/SettingPanel", Play.Do("wait 2", "tap TitleGUIManager.ShowSettingPanel", "key escape", "screen"));
        Assert.DoesNotContain("panel TitleGUIManager/m_shopPanel", Play.Do("tap TitleGUIManager.ShowCurrencyShopPanel", "key escape", "screen"));
        // The first back key is taken by the armory's tips, so the panel stays.
        Assert.Contains("panel TitleGUIManager/m_armoryPanel", Play.Do("tap TitleGUIManager.ShowArmoryPanel", "key escape", "screen"));
        // Within two more presses the armory closes.
        Assert.DoesNotContain("panel TitleGUIManager/m_armoryPanel", Play.Do("key escape", "key escape", "screen"));

        // At the bare title the key asks to quit; pressed again it closes the question; a third
        // press asks once more, for the yes below.
        Assert.Contains("m_infoText: Quit the game?", Play.Do("key escape", "screen"));
        Assert.DoesNotContain("Quit the game?", Play.Do("key escape", "screen"));
        Assert.Contains("Quit the game?", Play.Do("key escape", "screen"));

        // The yes calls Application.Quit, which the host logs.
        Assert.Contains("Application.Quit", Play.Run("tap Button[m_doubleRightButton].onClick"));
    }
}
