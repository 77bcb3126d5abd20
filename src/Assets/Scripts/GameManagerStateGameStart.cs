/// <summary>
/// Main play state. While zombies may be made, it spawns one each time its timer passes the regen
/// interval, and the next interval is four times CreateZombie's return value. The interval starts
/// at zero, so the first routine spawns at once. Loss is checked before clear, and gameOver ensures
/// only one transition.
/// </summary>
public class GameManagerStateGameStart : IState<GameManager>
{
    private float m_regenTime;
    private float m_currTime;

    public void OnEntry(GameManager owner)
    {
        owner.ProduceGameStart();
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
                // Subtracting carries leftover time forward: 1.1 s against a 1.0 s interval leaves
                // 0.1 s toward the next one.
                m_currTime -= m_regenTime;
                m_regenTime = owner.CreateZombie(true) * 4;
            }

            if (!owner.gameOver)
            {
                if (owner.IsLose())
                {
                    owner.gameOver = true;
                    owner.stateMachine.Transition(new GameManagerStateLose());
                }
                else if (owner.IsClear())
                {
                    owner.gameOver = true;
                    owner.stateMachine.Transition(new GameManagerStateClear());
                }
            }
        }
    }
}
