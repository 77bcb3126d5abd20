/// <summary>
/// Restarts play. If the game already ended in a loss, it calls LoseStage, then resets the
/// successive-clear count and plays the go-home production. When that production finishes, it shows
/// an interstitial of the given type (0 means none) and reloads the game scene.
/// </summary>
class GameManagerStateRetry : IState<GameManager>
{
    private int m_interstitialAdType;

    public GameManagerStateRetry(int interstitialAdType)
    {
        m_interstitialAdType = interstitialAdType;
    }

    public void OnEntry(GameManager owner)
    {
        if (owner.gameOver && owner.gameLose)
        {
            owner.LoseStage();
        }
        owner.InitializeCountingSuccessiveClearStage();
        owner.ProduceGoHome();
    }

    public void OnExit(GameManager owner)
    {
    }

    public void OnRoutine(GameManager owner)
    {
        if (owner.producingGoHomeOver)
        {
            if (m_interstitialAdType != 0)
            {
                owner.ShowInterstitial(m_interstitialAdType);
            }
            owner.LoadGameScene();
        }
    }
}
