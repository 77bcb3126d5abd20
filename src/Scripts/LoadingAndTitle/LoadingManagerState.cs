/*
 * Two states each act once on entry and do nothing per frame. The first calls Initialize and moves
 * straight to the second, which runs ProcessLoading and starts the Title-scene coroutine.
 */
using UnityEngine;

public class LoadingManagerStateInitialize : IState<LoadingManager>
{
    public void OnEntry(LoadingManager owner)
    {
        owner.Initialize();
        owner.stateMachine.Transition(new LoadingManagerStateLoading());
    }

    public void OnExit(LoadingManager owner) { }

    public void OnRoutine(LoadingManager owner) { }
}

public class LoadingManagerStateLoading : IState<LoadingManager>
{
    public void OnEntry(LoadingManager owner)
    {
        owner.ProcessLoading();
        owner.LoadTitleScene();
    }

    public void OnExit(LoadingManager owner) { }

    public void OnRoutine(LoadingManager owner) { }
}
