/*
 * Runs GameManager.Initialize on entry, then moves at once to the tutorial start state if a
 * tutorial was generated, or to normal game start otherwise.
 */
using UnityEngine;

public class GameManagerStateInitialize : IState<GameManager>
{
    public void OnEntry(GameManager owner)
    {
        owner.Initialize();
        if (owner.IsTutorialGenerated())
            owner.stateMachine.Transition(new GameManagerStateTutorialStart());
        else
            owner.stateMachine.Transition(new GameManagerStateGameStart());
    }

    public void OnExit(GameManager owner)
    {

    }

    public void OnRoutine(GameManager owner)
    {

    }
}
