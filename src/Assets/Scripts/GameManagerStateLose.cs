/*
 * On entry, calls LoseStage, resets the successive-clear count and shows the lose UI. Nothing
 * happens per frame.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GameManagerStateLose : IState<GameManager>
{
    public void OnEntry(GameManager owner)
    {
        owner.LoseStage();
        owner.InitializeCountingSuccessiveClearStage();
        owner.ShowLoseUI();
    }

    public void OnExit(GameManager owner)
    {
    }

    public void OnRoutine(GameManager owner)
    {
    }
}
