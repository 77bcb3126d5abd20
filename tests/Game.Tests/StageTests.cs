using System.Linq;
using UnityEngine;
using Xunit;

// Ending a stage (issue 7: J15, J16, J18-J21, J36 game part, J37): started from the title past the tutorials, as the
// host joins the Game scene.
public class StageTests
{
    // Boots past the tutorials, without the start guide, with the given PlayerPrefs, and plays the stage's intro.
    static void StartStage(params (string key, object value)[] prefs)
    {
        // Play.StartStage passes the prefs on before the title is left, so each test starts from
        // its own saved state.
        Play.StartStage(prefs);
        // Ten seconds of play cover the intro, so every caller starts from the same point of the
        // stage.
        Play.Do("wait 10");
    }

    // Kills each zombie as it comes, as a bullet would (through its TakableDamage), until the clear or level-up panel.
    static string KillZombies()
    {
        // At 0.5 s a round, 100 rounds cap the wait at 50 seconds of play, so a stage that never
        // ends fails the caller instead of hanging it.
        for (int i = 0; i < 100; i++)
        {
            Play.KillEveryZombie();
            string screen = Play.Do("wait 0.5", "screen");
            if (screen.Contains("panel GameGUIManager/ClearPanel") || screen.Contains("panel GameGUIManager/LevelUpPanel"))
                return screen;
        }
        // Empty when neither panel showed in time; the callers' Contains asserts then fail.
        return "";
    }

    /// <summary>
    /// Far above any HP these tests reach (100 at the start, 390 at level 30), so one call ends the
    /// stage.
    /// </summary>
    static void Lose() => PlayerManager.TakeDamage(100000f);

    /// <summary>
    /// First throws when no tip line is on the screen, so a pause panel without a tip fails the
    /// test rather than comparing nothing.
    /// </summary>
    static string PauseTip(string screen) => screen.Split('\n').First(line => line.Contains("PausePanel/m_pauseTip:"));

    // J15: a clear without a hit is saved with the streak and the perfect count; the perfect panel shows the wave's
    // reward and the perfect bonus, credited only when the gem effects arrive.
    [Fact]
    public void PerfectClearIsSavedAndItsGemsArrive()
    {
        // Level 30, as in the other clear tests, keeps a level-up panel from coming before the
        // clear panel.
        StartStage(("PlayerLevel", 30));

        string panel = KillZombies();
        Assert.Contains("ClearPanel/m_perfectClear/m_perfectClearDefaultReward: +1", panel);
        Assert.Contains("ClearPanel/m_perfectClear/m_perfectClearReward: +2", panel);
        Assert.DoesNotContain("m_defaultClear/", panel);
        // Read before the gem effects land: still 10, with the +1 and +2 not yet credited.
        Assert.Contains("m_playerRuby: 10", panel);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerCurrentClearStage"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerContinuWinCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerContinuWinMaxCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerPerfectClearCount"));

        // Once the effects have landed: 10 + 1 + 2 = 13, saved as the string "13".
        Assert.Contains("m_playerRuby: 13", Play.Do("wait 5", "screen"));
        Assert.Equal("13", PlayerPrefs.GetString("PlayerGems"));
    }

    // A zombie that reaches the player spoils the perfect clear: the plain panel and the wave's reward only.
    [Fact]
    public void AHitMeansNoPerfectClear()
    {
        StartStage(("PlayerLevel", 30));
        // The loop has no body: its condition waits up to 60 × 0.5 = 30 s until the HP leaves its
        // full 390, that is, until a zombie has hit.
        for (int i = 0; i < 60 && Play.Do("wait 0.5", "screen").Contains("m_playerCurHp: 390"); i++)
        {
        }

        string panel = KillZombies();
        Assert.Contains("ClearPanel/m_defaultClear/m_clearDefaultReward: +1", panel);
        Assert.DoesNotContain("m_perfectClear/", panel);
        // 10 + 1 = 11: the wave's reward without the perfect bonus.
        Assert.Contains("m_playerRuby: 11", Play.Do("wait 5", "screen"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerPerfectClearCount"));
    }

    // J16: a loss shows the lose panel, over the pause button, and ends the win streak (its best stays); the stage stays uncleared.
    [Fact]
    public void LossShowsTheLosePanelAndEndsTheStreak()
    {
        // A streak of 2 with a best of 2, so the loss can show the streak reset while the best
        // stays.
        StartStage(("PlayerCurrentClearStage", 1), ("PlayerContinuWinCount", 2), ("PlayerContinuWinMaxCount", 2));
        Lose();

        string screen = Play.Do("wait 3", "screen");
        Assert.Contains("panel GameGUIManager/LosePanel", screen);
        // One stage is cleared, so the stage lost is WAVE 2.
        Assert.Contains("LosePanel/m_currentStage: WAVE 2", screen);
        // The lose panel lies over the pause button, so the host refuses the tap.
        Assert.Contains("the button is covered", Play.Do("tap GameGUIManager.ShowPausePanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerContinuWinCount"));
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerContinuWinMaxCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerCurrentClearStage"));
    }

    // J19: next on the clear panel walks on into the following stage. Successive clears count on (the best only once
    // passed) and from the third let a gift zombie in; a loss resets both.
    [Fact]
    public void NextGoesToTheFollowingStageAndClearsCountUntilALoss()
    {
        // A best of 5 stays above the streak of 3 reached here, so it must not move.
        StartStage(("PlayerLevel", 30), ("PlayerContinuWinMaxCount", 5));
        for (int stage = 1; stage <= 3; stage++)
        {
            // Checked before each clear: streaks of 0, 1 and 2 let no gift in.
            Assert.False(StageSystemManager.CanMakeGift());
            KillZombies();
            // The clear panel gets 3 seconds before next, and the new stage's intro 10 seconds
            // before its wave is read.
            Assert.Contains("m_playerStage: WAVE " + (stage + 1), Play.Do("wait 3", "tap GameGUIManager.OnNext", "wait 10", "screen"));
        }
        Assert.Equal(3, PlayerPrefs.GetInt("PlayerContinuWinCount"));
        Assert.Equal(5, PlayerPrefs.GetInt("PlayerContinuWinMaxCount"));
        // Three clears make a streak of 3, the first that lets a gift in.
        Assert.True(StageSystemManager.CanMakeGift());

        Lose();
        // Half a second for the loss to be handled before the prefs are read.
        Play.Do("wait 0.5");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerContinuWinCount"));
        Assert.False(StageSystemManager.CanMakeGift());
    }

    // J18: pause stops the zombies and shows a tip; a touch on the field under it fires nothing; next and previous turn the
    // tips (five nexts come round); resume fades the panel out and the zombies walk on.
    [Fact]
    public void PauseShowsTipsAndResumes()
    {
        StartStage();
        string paused = Play.Do("tap GameGUIManager.ShowPausePanel", "wait 0.5", "screen");
        Assert.Contains("panel GameGUIManager/PausePanel", paused);
        // Any zombie serves; its y is the measure of whether the game runs.
        Transform zombie = UnityEngine.Object.FindObjectOfType<ZombieController>().transform;
        float y = zombie.position.y;
        // The touch lands on the field beneath the panel; two seconds later the zombie must not
        // have moved.
        Assert.Contains("nothing under the touch takes it", Play.Do("touch down 360 1000", "touch up 360 1000", "wait 2"));
        Assert.Equal(y, zombie.position.y);

        string tip = PauseTip(paused);
        Assert.NotEqual(tip, PauseTip(Play.Do("tap GameGUIManager.OnNextTip", "screen")));
        Assert.Equal(tip, PauseTip(Play.Do("tap GameGUIManager.OnPreTip", "screen")));
        // Five nexts from a tip come back to it, so the tips turn in a cycle of five.
        Assert.Equal(tip, PauseTip(Play.Do(Enumerable.Repeat("tap GameGUIManager.OnNextTip", 5).Append("screen").ToArray())));

        // 1.5 s covers the fade-out; afterwards the zombie has walked on to a lower y.
        Assert.DoesNotContain("panel GameGUIManager/PausePanel", Play.Do("tap GameGUIManager.HidePausePanel", "wait 1.5", "screen"));
        Assert.True(zombie.position.y < y);
        // No bullet is left from the touch made while paused.
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<BulletController>());
    }

    // J20: retry from the lose panel and from pause shows its interstitial (1, 4) and plays the stage anew at full HP.
    [Fact]
    public void RetryShowsTheInterstitialAndReplaysTheStage()
    {
        StartStage(("PlayerCurrentClearStage", 1));
        // Kept to show that the retry reloads the scene: a new GameManager instance follows it.
        GameManager game = GameManager.instance;
        Lose();

        string lost = Play.Run("wait 3", "tap StageLoseUI.OnRetryButton", "wait 3", "screen");
        Assert.Contains("Ads: interstitial 1 shown", lost);
        Assert.DoesNotContain("panel GameGUIManager/LosePanel", lost);
        Assert.Contains("m_playerStage: WAVE 2", lost);
        // HP back at its full 100 at the default level.
        Assert.Contains("m_playerCurHp: 100", lost);
        Assert.NotSame(game, GameManager.instance);

        // Eight seconds let the replayed stage's intro pass before pausing.
        string paused = Play.Run("wait 8", "tap GameGUIManager.ShowPausePanel", "wait 0.5", "tap PauseUI.OnRetryButton", "wait 3", "screen");
        Assert.Contains("Ads: interstitial 4 shown", paused);
        Assert.Contains("m_playerStage: WAVE 2", paused);
    }

    // J21: home from pause (interstitial 3) and from the lose panel (interstitial 2) goes to the title.
    [Fact]
    public void HomeGoesToTheTitle()
    {
        StartStage();
        string paused = Play.Run("tap GameGUIManager.ShowPausePanel", "wait 0.5", "tap PauseUI.OnHomeButton", "wait 3", "screen");
        Assert.Contains("Ads: interstitial 3 shown", paused);
        Assert.Contains("scene Title", paused);

        Play.Do("wait 2", "tap TitleGUIManager.GameStart", "wait 10");
        Lose();
        string lost = Play.Run("wait 3", "tap StageLoseUI.OnHomeButton", "wait 3", "screen");
        Assert.Contains("Ads: interstitial 2 shown", lost);
        Assert.Contains("scene Title", lost);
    }

    // J36 (game part): the back key opens and closes pause, closes the level-up panel, and goes home from the clear
    // panel (no interstitial) and the lose panel (interstitial 2).
    [Fact]
    public void BackKeyPausesClosesAndGoesHome()
    {
        StartStage();
        Assert.Contains("panel GameGUIManager/PausePanel", Play.Do("key escape", "wait 0.5", "screen"));
        Assert.DoesNotContain("panel GameGUIManager/PausePanel", Play.Do("key escape", "wait 1.5", "screen"));

        Assert.Contains("panel GameGUIManager/LevelUpPanel", KillZombies());
        Assert.DoesNotContain("panel GameGUIManager/LevelUpPanel", Play.Do("wait 3", "key escape", "wait 2.5", "screen"));

        Assert.Contains("panel GameGUIManager/ClearPanel", KillZombies());
        string cleared = Play.Run("wait 3", "key escape", "wait 3", "screen");
        Assert.DoesNotContain("interstitial", cleared);
        Assert.Contains("scene Title", cleared);

        Play.Do("wait 2", "tap TitleGUIManager.GameStart", "wait 10");
        Lose();
        string lost = Play.Run("wait 3", "key escape", "wait 3", "screen");
        Assert.Contains("Ads: interstitial 2 shown", lost);
        Assert.Contains("scene Title", lost);
    }

    // J37: on a first stage the guide pauses the game page by page; the last page resumes it and is kept as seen.
    [Fact]
    public void GameStartGuideShowsItsPagesThenResumes()
    {
        StartStage(("PlayerGuidable", 1));
        Assert.Contains("GameStartGuide(Clone)/Guide0/Text: Drag on the screen to aim.", Play.Do("wait 1", "screen"));
        Assert.True(GameManager.GamePaused());

        Assert.Contains("the button does not take the press", Play.Do("tap GameStartGuide.OnButtonClicked", "tap GameStartGuide.OnButtonClicked"));   // a page's first second
        Assert.Contains("GameStartGuide(Clone)/Guide2/Text:", Play.Do("wait 1", "tap GameStartGuide.OnButtonClicked", "screen"));
        Assert.DoesNotContain("GameStartGuide(Clone)", Play.Do("wait 1", "tap GameStartGuide.OnButtonClicked", "wait 0.1", "screen"));
        Assert.False(GameManager.GamePaused());
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerGuidable"));
    }
}
