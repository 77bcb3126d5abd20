/// <summary>
/// Waits until the next-stage production finishes. It then loads the ending scene if this is the
/// ending stage and the ending has not been seen; otherwise it reloads the game scene.
/// </summary>
public class GameManagerStateGoNext : IState<GameManager>
{
    public void OnEntry(GameManager owner)
    {
        owner.ProduceGoNext();
    }

    public void OnExit(GameManager owner)
    {
    }

    public void OnRoutine(GameManager owner)
    {
        if (owner.producingGoNextStageOver)
        {
            if (owner.IsEndingStage() && !owner.AlreadySeenEnding())
            {
                owner.LoadEndingScene();
            }
            else
            {
                owner.LoadGameScene();
            }
        }
    }
}
