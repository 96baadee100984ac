/*
 * On click, marks the game paused, mutes audio, shows the GUI controller, sets time scale to zero,
 * then saves state.
 */
using UnityEngine;

[System.Serializable]
public class PauseButton : MonoBehaviour {
    public PauseButton() {}

    public virtual void OnClick(){
        GameState.sIsPaused = true;
        GameState.sIsPauseButtonClick = true;
        GameState.sSoundPlayer.DisableAudioListener();
        GameState.sOnGUIController.SetActiveRecursively(true);
        Time.timeScale = 0;
        
        StateSaverLoader.SaveState();
    }
}
