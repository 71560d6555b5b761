/*
 * Declares the game's shared enumerations: popup kinds, GUI and intro/outro states, sound effects,
 * menu and in-game click actions, missions, tutorial stages, power-ups, level aims, seasonal
 * themes and player segments. It holds no logic or state. Other code uses these as named integer
 * values. Every enum here except MissionType numbers its members implicitly from 0 in declaration
 * order, so inserting or reordering members changes the number behind every later member.
 */
using UnityEngine;

namespace InfiniteRunner.Game {
    /// <summary>
    /// The first member has value 0, so an unassigned PopUpType field reads as expired rather than
    /// as a separate "no popup" value.
    /// </summary>
    public enum PopUpType {
        expired,
        welcomeToGame,
        rateMe,
        pushNotification,
        purchaseComplete,
        demoArea,
        restartLevel,
        exitLevel,
        infoScreen,
        purchaseFailed,
		galleryItem,
        infoScreenExplicitText,
        RestoreComplete
        
    }
    
    public enum BackgroundAnimation {
        immediate,
        fade
    }

    /// <summary>
    /// Members run from InGame 0 to GameFadeToOutro2 18 in listed order, and InGame is what a
    /// default GUIState holds.
    /// </summary>
    public enum GUIState {
        InGame,
        EndGame,
        Store,
        Stats,
        Pause,
        Tutorial,
        Missions,
        Revive,
        InGameMissions,
        Inactive,
        Episodes,
        Loading,
        IntroFadeToGame,
        IntroFadeToGame2,
        FadeToRevive,
        FadeToRevive2,
        Extras,
        GameFadeToOutro,
        GameFadeToOutro2
    }

    public enum CurrentState {
        Intro,
        OutroFail,
        OutroSuccess,
        OutroCrash
    }
    
    public enum BackgroundMusicMainMenu {
        mainmenu,
        garage,
        episode,
        none
    }

    public enum GalleryPopUpType {
        image,
        game
    }

    public enum GalleryType {
        Throttle,
        Modo,
        Vinnie,
        General
    }
    
	/// <summary>
	/// Success and Failure sit among the crash causes at values 6 and 7, with FullHeightObstacle
	/// after them at 8.
	/// </summary>
	public enum GameOverType {
        Wall,
        JumpObstacle,
        DuckObstacle,
        Pit,
        Quit,
        Bullet,
        Success,
        Failure,
        FullHeightObstacle
    }
	
	public enum CharacterPosition {
		Left,
		Center,
		Right
	}
	
	public enum CharacterStepAnimationIn{
		ImmediateAll,
		FadeAll,
		FadeFirst,
		FadeSecond
	}
	
	public enum CharacterStepAnimationOut{
		NoHide,
		Immediate,
		Fade
	}

    /// <summary>
    /// NONE has value 21 and is followed by eight more effects, Click 22 through HotDogSFX 29, so
    /// NONE is neither the last member nor a count of the members before it.
    /// </summary>
    public enum SoundEffects
    {
        ObstacleCollisionSoundEffect,
        CoinSoundEffect,
        PowerUpSoundEffect,
        GameOverSoundEffect,
        GUITapSoundEffect,
        MotorBikeRev1SoundEffect,
        GoonDriving,
        laserShot,
        BoughtSFX,
        Fanfare,
        CarPassing1,
        CarHornPassing1,
        PolicePassing,
        AmbulancePassing,
        Traffic,
        SlideDownSquel,
        CarCrash,
        TrainCrossing,
        TrainMovingFast,
        TrainMovingSlow,
        TrainMovingForward,
        NONE,
        Click, 
        ExplosionGoonsSFX,
        GoonsHitSFX,
        CharacterDies,
        CrashLowObstacle,
        CrashHighObstacle,
        CrashCar,
        HotDogSFX
    }

    /// <summary>
    /// BoughtSFX and Click reuse names from SoundEffects but belong to a separate type with
    /// different numbers: here they are 2 and 4, there 8 and 22. An int cast between the two enums
    /// therefore lands on unrelated members.
    /// </summary>
    public enum SoundEffectsMainMenu
    {
        TransitionSFX,
        UpgradeSFX,
        BoughtSFX,
        AhChicago,
        Click
    }

    public enum ClickTypeMainMenu
    {
        StartEndlessGame,
        Stats,
        Store,
        EndGame,
        MainMenu,
        MainMenuRestart,
        ToggleTutorial,
        Missions,
        StorePurchase,
        StoreNext,
        StorePrevious,
        StoreTogglePowerUps,
        MainMenuFromStore,
        EndGameFromStore,
        Facebook,
        Twitter,
        OpenEpisodes,
        MenuSocial,
        MenuMessages,
        MenuIAPStoreGems,
        MenuIAPStoreLives,
        MenuIAPStoreCoins,
        MenuIAPStoreOther,
        MenuGallery,
        MenuBack,
        ShowMenuBar,
        FacebookConnect,
        OutOfLivesClose,
        HighScoresClose,
        HighScoresOpen,
        HighScoresGlobal,
        HighScoresFriends,
        Extras,
        RestorePurchases,
        DropDownMenuToggle,
        FacebookLoginOrInviteForCoins,
        FacebookLogin,
        AudioMusicOn,
        AudioMusicOff,
        AudioSFXOn,
        AudioSFXOff,
        SelectCurrentBiker,
        ShowCurrentBikeInfo,
        ShowPopUpEpisodeLocked,
        CloseOutOfLives,
        CloseOutOfLivesAndBuyLives,
        FacebookLoginOrInviteForLives
       
    }

    public enum ClickTypeInGame
    {
        StartGame,
        Stats,
        EndGame,
        Restart,
        Pause,
        Resume,
        Revive,
        EndGameFromRevive,
        ToggleShadows,
        ToggleQualityUp,
        ToggleQualityDown,
        ShareFacebook,
        ShareFacebookHighScore
    }

    /// <summary>
    /// Because NoviceRunner is explicitly 1, the later members count up from it: CompetentRunner is
    /// 2, PlayCountComplete is 12 and NumberOfMissions is 13. None is pinned at -1, outside that
    /// range, and default(MissionType) is 0, which names no member.
    /// </summary>
    public enum MissionType
    {
        NoviceRunner = 1,
        CompetentRunner,
	    ExpertRunner,
	    RunnerComplete,
	    NoviceCoinCollector,
	    CompetentCoinCollector,
	    ExpertCoinCollector,
	    CoinCollectorComplete,
	    NovicePlayCount,
	    CompetentPlayCount,
        ExpertPlayCount,
	    PlayCountComplete,
        NumberOfMissions,
        None = -1
    }

    /// <summary>
    /// Steps are numbered in listed order from swipeLeft 0 to finished 8.
    /// </summary>
    public enum TutorialStep
    {
        swipeLeft,
	    swipeRight,
	    swipeUp,
	    swipeDown,
	    attack,
	    attack2,
	    goon,
	    goon2,
	    finished
    }

    /// <summary>
    /// States run from start 0 to tutorialDone 6 in listed order.
    /// </summary>
    public enum TutorialIntroState
    {
        start,
        welcomeShown,
        level1Completed,
        level2Completed,
        level3NoticeViewed,
        garageLaserBought,
        tutorialDone
    }

    public enum TutorialType
    {
        Jump,
        Slide,
        Strafe,
        Attack,
        Turn,
        GoodLuck
    }

    public enum MotorBikeSoundState
    {
        Off,
        Starting,
        Going,
        SlowDownForBend,
        IncreaseSpeed
    }

    public enum TextBubbleColor
    {
        Throttle_yellow,       
        Modo_blue,
        Vinnie_red,
        Greasepitt_Gray,
        Charlie_pink,
        Limburger_purple,
        Karbunkle_Gray,
        Plutarkian_green
    }

    public enum TextBubbleType
    {
        normal,
        angry
    }

    public enum SpeechBubbleTipPosition
    {
        LeftL,
        LeftR,
        CenterL,
        CenterR,
        RightL,
        RightR
    }

    /// <summary>
    /// None is 8, after the eight actual power-ups, while the default value 0 is SpeedIncrease
    /// rather than None.
    /// </summary>
    public enum PowerUpTypes
    {
        SpeedIncrease,
        CoinMagnet,
        Laser,
        RocketBooster,
        Invincibility,
        DoubleCoin,
        OilSlick,
        Shield,
        None
    }

    public enum GameAim
    {
        DefeatOpponents,
        DefeatBoss,
        DriveDistance,
        CollectItems,
        CollectCoins,
        Endless,
        DefeatOpponentsYellow, //combats only yellow jackets
        DefeatOpponentsNewsVans,   //combats only news vans
        DestroyBillboards
    }
    
    
    /// <summary>
    /// None is the last member at 3, so a default SeasonTheme is Christmas.
    /// </summary>
    public enum SeasonTheme
    {
        Christmas,
        Halloween,
        Summer,
        None
    }
    
    /// <summary>
    /// Values rise in listed order from NONPAYER 0 to WHALE 3.
    /// </summary>
    public enum UserSegment
    {
        NONPAYER,
        MINNOW,
        DOLPHIN,
        WHALE
    }

    public enum UserProgression
    {
        EARLY,
        MIDDLE,
        LATE
    }
}
