/*
 * Turns a tap on a main-menu UI element into a call on the GUI manager, menu bar, store, social or
 * data managers, chosen by the element's clickType. Several types only act once the tutorial state
 * allows it, and some cases have empty bodies. The first checks in each case decide whether
 * anything happens.
 */
using UnityEngine;
using InfiniteRunner;
using InfiniteRunner.Game;
using SmartLocalization;

namespace InfiniteRunner.Game
{
    public class GUIClickEventReceiverMainMenu : MonoBehaviour
    {

        public ClickTypeMainMenu clickType;
        public void OnClick()
        {
            // Taps are ignored outside play mode.
            if (!Application.isPlaying)
            {
                return;
            }

            bool canPlaySoundEffect = false;

            switch (clickType)
            {
                case ClickTypeMainMenu.CloseOutOfLives:
                    GUIManagerMainMenu.instance.hideOutOfLives();
                    break;
                case ClickTypeMainMenu.CloseOutOfLivesAndBuyLives:
                    // Closes the out-of-lives panel, then opens the purchase store on its lives
                    // tab.
                    GUIManagerMainMenu.instance.hideOutOfLives();
                    MenuBarManager.instance.showIAPStore();
                    IAPStore.instance.showLIVESStore();
                    break;
                case ClickTypeMainMenu.ShowPopUpEpisodeLocked:
                    // The popup key uses the 1-based episode: episode index 2 gives
                    // "popup.episodelocked3".
                    PopUpGUIController.instance.showPopup(PopUpType.infoScreen, "popup.episodelocked" + (DataManager.instance.getCurrentEpisode() + 1));
                    break;
                case ClickTypeMainMenu.ShowCurrentBikeInfo:
                    // Bike indexes 0, 1 and 2 each map to a title key and an info key. Any other
                    // index shows no popup.
                    int currentBikeIndex = GUIManagerMainMenu.instance.selectedCharacterIndex;

                    if (currentBikeIndex == 0)
                    {
                        PopUpGUIController.instance.showPopup(PopUpType.infoScreen, "bikers.throttleTitle", "popup.ThrottleBikeInfo");
                    }
                    else if (currentBikeIndex == 1)
                    {
                        PopUpGUIController.instance.showPopup(PopUpType.infoScreen, "bikers.modoTitle", "popup.ModoBikeInfo");
                    }
                    else if (currentBikeIndex == 2)
                    {
                        PopUpGUIController.instance.showPopup(PopUpType.infoScreen, "bikers.vinnieTitle", "popup.VinnieBikeInfo");
                    }
                    break;
                case ClickTypeMainMenu.SelectCurrentBiker:
                    GUIManagerMainMenu.instance.SelectCurrentBiker();
                    break;
                case ClickTypeMainMenu.FacebookLoginOrInviteForCoins:
                    SocialManager.instance.inviteFriendsForCoins();
                    break;
                case ClickTypeMainMenu.FacebookLoginOrInviteForLives:
                    SocialManager.instance.inviteFriendsForLives();
                    break;
                case ClickTypeMainMenu.DropDownMenuToggle:
                    GUIManagerMainMenu.instance.ToggleDropDownMenu();
                    break;
                case ClickTypeMainMenu.RestorePurchases:
                    DataManager.instance.RestorePurchases();
                    break;
                case ClickTypeMainMenu.OpenEpisodes:
                    GUIManagerMainMenu.instance.ShowGUI(GUIState.Episodes);
                    break;
                case ClickTypeMainMenu.StartEndlessGame:
                    // Endless mode stays unavailable until the tutorial is done.
                    if (DataManager.instance.getTutorialIntroState() != TutorialIntroState.tutorialDone)
                    {
                        break;
                    }
                    GUIManagerMainMenu.instance.StartEndlessGame();
                    break;
                case ClickTypeMainMenu.Store:
                    // The store also opens at level3NoticeViewed, the tutorial step where the
                    // episode map pulses the garage button.
                    if (DataManager.instance.getTutorialIntroState() == TutorialIntroState.tutorialDone ||
                        DataManager.instance.getTutorialIntroState() == TutorialIntroState.level3NoticeViewed)
                    {
                        GUIManagerMainMenu.instance.ShowGUI(GUIState.Store);
                    }
                    break;
                case ClickTypeMainMenu.Stats:
                    GUIManagerMainMenu.instance.ShowGUI(GUIState.Stats);
                    break;
                case ClickTypeMainMenu.MainMenu:
                    break;
                case ClickTypeMainMenu.MainMenuRestart:
                    // Returns to the main menu with true; MainMenuFromStore calls the same method
                    // with false.
                    GameManager.instance.BackToMainMenu(true);
                    break;
                case ClickTypeMainMenu.ToggleTutorial:

                    break;
                case ClickTypeMainMenu.Missions:
                    GUIManagerMainMenu.instance.ShowGUI(GUIState.Missions);
                    break;
                case ClickTypeMainMenu.StoreNext:

                    break;
                case ClickTypeMainMenu.StorePrevious:

                    break;
                case ClickTypeMainMenu.StorePurchase:
                    GUIManagerMainMenu.instance.PurchaseStoreItem();
                    break;
                case ClickTypeMainMenu.StoreTogglePowerUps:
                    
                    break;
                case ClickTypeMainMenu.MainMenuFromStore:
                    // Closes the store and its item preview before returning to the menu, so the
                    // preview does not stay on screen.
                    GameManager.instance.ShowStore(false);
                    GUIManagerMainMenu.instance.RemoveStoreItemPreview();
                    GameManager.instance.BackToMainMenu(false);
                    break;
                case ClickTypeMainMenu.EndGameFromStore:
                    // Same teardown as MainMenuFromStore, but it shows the end-game GUI instead.
                    GameManager.instance.ShowStore(false);
                    GUIManagerMainMenu.instance.RemoveStoreItemPreview();
                    GUIManagerMainMenu.instance.ShowGUI(GUIState.EndGame);
                    break;
                case ClickTypeMainMenu.Facebook:
                    
                    break;
                case ClickTypeMainMenu.Extras:
                    GUIManagerMainMenu.instance.ShowGUI(GUIState.Extras);
                    break;
                case ClickTypeMainMenu.Twitter:
                    break;

                case ClickTypeMainMenu.MenuSocial:
                    MenuBarManager.instance.showSocial();
                    break;
                case ClickTypeMainMenu.MenuMessages:
                    MenuBarManager.instance.showMessages();
                    break;
                case ClickTypeMainMenu.MenuIAPStoreGems:
                    MenuBarManager.instance.showIAPStore();
                    IAPStore.instance.showGEMSStore();
                    break;
                case ClickTypeMainMenu.MenuIAPStoreCoins:
                    MenuBarManager.instance.showIAPStore();
                    IAPStore.instance.showCOINSStore();
                    break;
                case ClickTypeMainMenu.MenuIAPStoreLives:
                    // At 5 lives the store is not opened; any other count opens the lives tab.
                    if (DataManager.instance.GetLives() == 5)
                    {
                        break;
                    }
                    MenuBarManager.instance.showIAPStore();
                    IAPStore.instance.showLIVESStore();
                    break;
                case ClickTypeMainMenu.MenuIAPStoreOther:
                    MenuBarManager.instance.showIAPStore();
                    IAPStore.instance.showOTHERSStore();
                    break;
                case ClickTypeMainMenu.MenuGallery:
                    // The gallery only opens once the tutorial is done.
                    if (DataManager.instance.getTutorialIntroState() == TutorialIntroState.tutorialDone)
                    {
                        MenuBarManager.instance.showGallery();
                    }
                    break;
                case ClickTypeMainMenu.MenuBack:
                    // Goes back in the menu bar, then hides the bar.
                    MenuBarManager.instance.back();
                    GUIManagerMainMenu.instance.HideMenuBar();
                    break;
                case ClickTypeMainMenu.ShowMenuBar:
                    GUIManagerMainMenu.instance.ShowMenuBar();
                    break;
                case ClickTypeMainMenu.FacebookConnect:
                    GUIManagerMainMenu.instance.ConnectToFacebook();
                    break;
                case ClickTypeMainMenu.OutOfLivesClose:
                    GUIManagerMainMenu.instance.closeOutOfLivesPanel();
                    break;
                case ClickTypeMainMenu.HighScoresOpen:
                    // Leaderboards and the global tab need the finished tutorial, while the
                    // friends tab does not check it.
                    if (DataManager.instance.getTutorialIntroState() == TutorialIntroState.tutorialDone)
                    {
                        GUIManagerMainMenu.instance.showLeaderboards();
                    }
                    break;
                case ClickTypeMainMenu.HighScoresClose:
                    GUIManagerMainMenu.instance.hideLeaderboards();
                    break;
                case ClickTypeMainMenu.HighScoresGlobal:
                    if (DataManager.instance.getTutorialIntroState() == TutorialIntroState.tutorialDone)
                    {
                        HighScorePanel.instance.showGlobal();
                    }
                    break;
                case ClickTypeMainMenu.HighScoresFriends:
                    HighScorePanel.instance.showFriends();
                    break;
                case ClickTypeMainMenu.AudioMusicOn:
                    // The music and effects switches are set through DataManager, one call for
                    // each on/off button.
                    DataManager.instance.setAudioMusicOn(true);
                    break;
                case ClickTypeMainMenu.AudioMusicOff:
                    DataManager.instance.setAudioMusicOn(false);
                    break;
                case ClickTypeMainMenu.AudioSFXOn:
                    DataManager.instance.setAudioSFXOn(true);
                    break;
                case ClickTypeMainMenu.AudioSFXOff:
                    DataManager.instance.setAudioSFXOn(false);
                    break;
            }

            if (canPlaySoundEffect)
            {
                AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
            }
        }
    }
}
