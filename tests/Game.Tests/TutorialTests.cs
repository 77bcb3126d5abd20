using UnityEngine;
using Xunit;

// The tutorials and the Ending (issue 9), played with the host's commands.
public class TutorialTests
{
    /// <summary>
    /// The button that moves a tutorial message on.
    /// </summary>
    const string Message = "tap TutorialHowtoPlayMessage.OnButtonClicked";

    // J6: a fresh start plays tutorial 1 through its messages and the NPC's shot, saves it and goes on to tutorial 2;
    // tutorial 5 leads to stage 1.
    [Fact]
    public void TutorialsAreClearedOnTheirStepsThenTheStagesBegin()
    {
        Play.Boot();
        Play.Do("wait 2", "tap TitleGUIManager.GameStart", "wait 4");
        // Five nexts, three seconds apart, walk through the story into tutorial 1.
        for (int i = 0; i < 5; i++)
            Play.Do("tap StoryManager.OnNextButton", "wait 3");
        Assert.Contains("TutorialHowtoPlayMessage(Clone)/m_tutorialText: What the hell?! Zombies!", Play.Do("wait 4", "screen"));
        // Five messages, a second apart, lead up to the NPC's shot.
        Play.Do(Message, "wait 1", Message, "wait 1", Message, "wait 1", Message, "wait 1", Message, "wait 1");
        Assert.Contains("TutorialHowtoPlayNPCScreen(Clone) alpha 1", Play.Do("screen"));
        Assert.Contains("m_tutorialText: Let's do it!", Play.Do("wait 8", "screen"));
        // Tutorial 1 is saved only after its last message is passed.
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCurrentClearTutorial"));
        Assert.Contains("TutorialHowtoPlayScreen(Clone) alpha 1", Play.Do(Message, "wait 8", "screen"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerCurrentClearTutorial"));
        Assert.Contains("m_playerStage: Tutorial 2", Play.Do("wait 4", "screen"));

        // Four tutorials cleared, so the start goes to tutorial 5.
        Play.BootWith(("PlayerCurrentClearTutorial", 4));
        // the intro turns the HUD's touches off
        Assert.Contains("the button is covered", Play.Do("wait 2", "tap TitleGUIManager.GameStart", "wait 4.5", "tap GameGUIManager.OnRightWeaponSlot"));
        Play.Do("wait 3.5", Message, "wait 1");
        Assert.Contains("BottomUI/TutorialTouchButton(Clone) alpha 1", Play.Do("screen"));
        Play.Do("tap TutorialTouchButton.OnButtonClicked", "wait 4", Message, "wait 10");
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerTutorialOver"));
        Assert.Contains("m_playerStage: WAVE 1", Play.Do("screen"));
    }

    // J6: dying in a tutorial refills the HP and plays the same tutorial again, unsaved.
    [Fact]
    public void DyingInATutorialRefillsAndReplaysIt()
    {
        Play.BootWith(("PlayerCurrentClearTutorial", 1));
        // No zombie is killed after the touch, so the 40 seconds below end in a death and the
        // replay.
        Play.Do("wait 2", "tap TitleGUIManager.GameStart", "wait 8", "touch down 360 900");
        Assert.DoesNotContain("TutorialHowtoPlayScreen(Clone) alpha 1", Play.Do("wait 1", "screen"));
        string replayed = Play.Do("wait 40", "screen");
        Assert.Contains("m_playerCurHp: 100", replayed);
        Assert.Contains("TutorialHowtoPlayScreen(Clone) alpha 1", replayed);
        // Still 1: the death saved nothing.
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerCurrentClearTutorial"));
    }

    // Kills each zombie as it comes until the clear panel shows, and waits for its animation.
    static void ClearStage()
    {
        // Up to 400 rounds of 0.5 s, 200 seconds of play, for the longer stage 1000.
        for (int i = 0; i < 400 && !Play.Do("wait 0.5", "screen").Contains("ClearPanel/m_currentStage"); i++)
            Play.KillEveryZombie();
        Play.Do("wait 4");
    }

    // J38: a player who has cleared stage 999 clears stage 1000, and its next button shows the Ending; a touch goes back
    // to the title. The Ending shows once: a second clear of stage 1000 plays it again.
    [Fact]
    public void EndingIsReachedOnceAfterStage1000AndATouchGoesToTitle()
    {
        Play.StartStage(("PlayerCurrentClearStage", 999), ("PlayerLevel", 30));
        Play.Do("wait 8");
        ClearStage();

        Assert.Contains("scene Ending", Play.Do("tap GameGUIManager.OnNext", "wait 8", "screen"));
        // Stage 1000 is saved as the stage whose ending was seen.
        Assert.Equal(1000, PlayerPrefs.GetInt("PlayerAlreadySeenEnding"));
        Assert.Contains("scene Title", Play.Do("tap EndingSceneManager.OnScreenTouch", "wait 4", "screen"));

        Play.Do("wait 2", "tap TitleGUIManager.GameStart", "wait 8");
        ClearStage();
        // With the ending marked seen at 1000, next stays in the game on WAVE 1000.
        string again = Play.Do("tap GameGUIManager.OnNext", "wait 8", "screen");
        Assert.Contains("scene Game", again);
        Assert.Contains("m_playerStage: WAVE 1000", again);
    }
}
