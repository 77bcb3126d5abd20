using UnityEngine;
using Xunit;

// The tutorials and the Ending (issue 9), played with the host's commands.
public class TutorialTests
{
    const string Message = "tap TutorialHowtoPlayMessage.OnButtonClicked";

    // J6: a fresh start plays tutorial 1 through its messages and the NPC's shot and saves it; tutorial 5 leads to stage 1.
    [Fact]
    public void TutorialsAreClearedOnTheirStepsThenTheStagesBegin()
    {
        Play.Boot();
        Play.Do("wait 2", "tap TitleGUIManager.GameStart", "wait 4");
        for (int i = 0; i < 5; i++)
            Play.Do("tap StoryManager.OnNextButton", "wait 3");
        Assert.Contains("TutorialHowtoPlayMessage(Clone)/m_tutorialText: What the hell?! Zombies!", Play.Do("wait 4", "screen"));
        Play.Do(Message, "wait 1", Message, "wait 1", Message, "wait 1", Message, "wait 1", Message, "wait 1");
        Assert.Contains("TutorialHowtoPlayNPCScreen(Clone) alpha 1", Play.Do("screen"));
        Assert.Contains("m_tutorialText: Let's do it!", Play.Do("wait 8", "screen"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCurrentClearTutorial"));
        Assert.Contains("TutorialHowtoPlayScreen(Clone) alpha 1", Play.Do(Message, "wait 8", "screen"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerCurrentClearTutorial"));

        Play.BootWith(("PlayerCurrentClearTutorial", 4));
        Play.Do("wait 2", "tap TitleGUIManager.GameStart", "wait 8", Message, "wait 1");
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
        Play.Do("wait 2", "tap TitleGUIManager.GameStart", "wait 8", "touch down 360 900");
        Assert.DoesNotContain("TutorialHowtoPlayScreen(Clone) alpha 1", Play.Do("wait 1", "screen"));
        string replayed = Play.Do("wait 40", "screen");
        Assert.Contains("m_playerCurHp: 100", replayed);
        Assert.Contains("TutorialHowtoPlayScreen(Clone) alpha 1", replayed);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerCurrentClearTutorial"));
    }

    // J38: clearing stage 1000, with the ending not yet seen, the next button shows the Ending; a touch goes back to the title.
    [Fact]
    public void EndingIsReachedAfterStage1000AndATouchGoesToTitle()
    {
        Play.StartStage(("PlayerCurrentClearStage", 1000), ("PlayerAlreadySeenEnding", 1001), ("PlayerLevel", 30));
        Assert.Contains("m_playerStage: WAVE 1000", Play.Do("wait 8", "screen"));
        string screen = "";
        for (int i = 0; i < 400 && !screen.Contains("ClearPanel/m_currentStage"); i++)
        {
            Play.KillEveryZombie();
            screen = Play.Do("wait 0.5", "screen");
        }

        Assert.Contains("scene Ending", Play.Do("wait 4", "tap GameGUIManager.OnNext", "wait 8", "screen"));
        Assert.Equal(1000, PlayerPrefs.GetInt("PlayerAlreadySeenEnding"));
        Assert.Contains("scene Title", Play.Do("tap EndingSceneManager.OnScreenTouch", "wait 4", "screen"));
    }
}
