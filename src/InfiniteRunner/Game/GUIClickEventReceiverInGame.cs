/*
 * Turns a tap on an in-game UI element into a game action chosen by the clickType set on the
 * element, then plays the tap sound for every type except Pause.
 */
using UnityEngine;
using InfiniteRunner;
using InfiniteRunner.Game;

namespace InfiniteRunner.Game
{
    public class GUIClickEventReceiverInGame : MonoBehaviour
    {
        public ClickTypeInGame clickType;

        public void OnClick()
        {
            // Taps are ignored outside play mode.
            if (!Application.isPlaying)
            {
                return;
            }

            bool canPlaySoundEffect = true;

            switch (clickType)
            {
                case ClickTypeInGame.ShareFacebook:
                    // Episode and level are shared 1-based, and the high score is looked up by the
                    // current episode index.
                    SocialManager.instance.ShareLevelCompleted(DataManager.instance.getCurrentEpisode() + 1, DataManager.instance.getCurrentLevel() + 1);
                    break;
                case ClickTypeInGame.ShareFacebookHighScore:
                    SocialManager.instance.ShareHighScore(DataManager.instance.getCurrentEpisode() + 1, DataManager.instance.GetHighScore(DataManager.instance.getCurrentEpisode()));
                    break;
                case ClickTypeInGame.StartGame:
                    // Starts the game state first, then the in-game GUI.
                    GameManager.instance.StartGame(false);
                    GUIManagerInGame.instance.StartGame();
                    break;
                case ClickTypeInGame.EndGame:
                    PopUpGUIController.instance.showPopup(PopUpType.exitLevel);
                    break;
                case ClickTypeInGame.Restart:
                    PopUpGUIController.instance.showPopup(PopUpType.restartLevel);
                    break;
                case ClickTypeInGame.Pause:
                    // The sound is skipped for Pause, while Resume still plays it.
                    GameManager.instance.PauseGame(true, true);
                    canPlaySoundEffect = false;
                    break;
                case ClickTypeInGame.Resume:
                    GameManager.instance.PauseGame(false, true);
                    break;
                case ClickTypeInGame.Revive:
                    GameManager.instance.TryRevive();
                    break;
                case ClickTypeInGame.EndGameFromRevive:
                    GUIManagerInGame.instance.endGame();
                    break;
                // Does nothing itself, but the tap sound still plays.
                case ClickTypeInGame.ToggleShadows:
                    break;
                case ClickTypeInGame.ToggleQualityUp:
                    // Passing true also applies the quality changes that are expensive to switch.
                    QualitySettings.IncreaseLevel(true);
                    break;
                case ClickTypeInGame.ToggleQualityDown:
                    QualitySettings.DecreaseLevel(true);
                    break;

            }

            if (canPlaySoundEffect)
            {
                AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
            }
        }
    }
}
