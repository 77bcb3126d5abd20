/*
 * On entry, this title state starts the game-start presentation. Each routine call then checks
 * whether it has finished and loads the story scene for a first tutorial, otherwise the game
 * scene.
 */
using UnityEngine;


public class TitleManagerStateGameStart : IState<TitleManager> {
    
	public void OnEntry(TitleManager owner) {
		owner.ProduceGameStart();
	}

	public void OnExit(TitleManager owner) {
	}

	public void OnRoutine(TitleManager owner) {
		if (owner.producingGameStartOver) {
			if(owner.IsFirstTutorial() == true) {
				owner.LoadStoryScene();
			}
			else {
				owner.LoadGameScene();
			}
		}
		 
	}

}
