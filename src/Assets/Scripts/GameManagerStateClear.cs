/*
 * On entry, calls ClearStage and then ShowClearUI; each frame afterwards, it does nothing.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GameManagerStateClear : IState<GameManager>
{
    public void OnEntry(GameManager owner)
    {
        owner.ClearStage();
        owner.ShowClearUI();
    }

    public void OnExit(GameManager owner)
    {
    }

    public void OnRoutine(GameManager owner)
    {
    }
}
