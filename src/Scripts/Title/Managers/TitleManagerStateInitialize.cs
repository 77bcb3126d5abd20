/*
 * Title state whose entry initializes the manager before building its GUI; its exit and routine
 * calls do nothing.
 */
using UnityEngine;

public class TitleManagerStateInitialize : IState<TitleManager> {
    
	public void OnEntry(TitleManager owner) {
		owner.Initialize();
		owner.ProduceGUI();

	}

	public void OnExit(TitleManager owner) {

	}

	public void OnRoutine(TitleManager owner) {

	}

}
