/// <summary>
/// On entry it calls LoseStage only when the game is both over and lost, then
/// InitializeCountingSuccessiveClearStage and ProduceGoHome; each routine tick waits for
/// producingGoHomeOver, then shows the stored interstitial type unless it is 0, and loads the title
/// scene.
/// </summary>
public class GameManagerStateGoHome : IState<GameManager>
{
    private int m_interstitialAdType;

    public GameManagerStateGoHome(int adType)
    {
        m_interstitialAdType = adType;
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
            owner.LoadTitleScene();
        }
    }
}
