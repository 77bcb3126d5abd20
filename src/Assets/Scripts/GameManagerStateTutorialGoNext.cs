/// <summary>
/// Plays the go-home production and, once it reports done, loads the game scene.
/// </summary>
public class GameManagerStateTutorialGoNext : IState<GameManager>
{
    public void OnEntry(GameManager owner)
    {
        owner.ProduceGoHome();
    }
    
    public void OnExit(GameManager owner)
    {
        
    }

    public void OnRoutine(GameManager owner)
    {
        if (owner.producingGoHomeOver)
        {
            owner.LoadGameScene();
        }
    }
}
