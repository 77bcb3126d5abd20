/// <summary>
/// Tutorial play state. It disables GUI touch and the pause button on entry and spawns zombies on a
/// timer as in normal play, but on loss it restores HP and leaves instead of failing. Once the
/// start production is done, it re-enables touch a single time and steps the tutorial until play is
/// over, then clears it and leaves.
/// </summary>
public class GameManagerStateTutorialStart : IState<GameManager>
{
    private float m_regenTime;
    private float m_currTime;
    private bool m_once;

    public void OnEntry(GameManager owner)
    {
        owner.ProduceTutorialGameStart();
        m_regenTime = 0;
        m_currTime = 0;

        owner.GUITouchEnable(false);
        owner.DisablePauseButton();
        m_once = true;
    }

    public void OnExit(GameManager owner)
    {
        
    }

    public void OnRoutine(GameManager owner)
    {
        if (owner.makableZombies)
        {
            m_currTime += GameManager.GetDeltaTime();
            if (m_currTime >= m_regenTime)
            {
                m_currTime -= m_regenTime;
                m_regenTime = owner.CreateZombie(false) * 4;
            }

            if (!owner.gameOver)
            {
                if (owner.IsLose())
                {
                    owner.gameOver = true;

                    owner.RecoveryHp();
                    owner.stateMachine.Transition(new GameManagerStateTutorialGoNext());
                }
            }
        }

        // This check runs even while zombies cannot be made, so the tutorial sequence keeps
        // advancing during phases without spawning.
        if (owner.producingTutorialGameStartOver)
        {
            if (m_once)
            {
                owner.GUITouchEnable(true);
                m_once = false;
            }

            if (!owner.IsTutorialPlayOver())
            {
                owner.TutorialSequence();
            }
            else
            {
                owner.gameOver = true;
                owner.ClearTutorial();
                owner.stateMachine.Transition(new GameManagerStateTutorialGoNext());
            }
        }
    }
}
