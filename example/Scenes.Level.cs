// A level's scene (each level's scene and the endless ones), built in code: the run's managers, the
// rider, the track, the HUD and its panels, the story intro and outro, and the scenery.
using System;
using System.Collections.Generic;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteGenerator;
using InfiniteRunner.Player;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds a level scene for the name the caller passes. The name alone chooses the endless
	/// set-up and the tutorial. Objects are made in order of need: the managers and the track
	/// first, then the store, revive and pop-up objects the HUD links to, then GameManager and the
	/// outros, and last the click-type buttons, which the holders table places.
	/// </summary>
	static void BuildLevel(string name)
	{
		// Unlike the menu's camera, this one also carries a CameraController.
		GameObject camera = Obj("Main Camera", null, typeof(Camera), typeof(tk2dCamera), typeof(CameraController));
		camera.tag = "MainCamera";
		// These are the same managers the menu scene gets, so both scenes hold the static data
		// with the rider prefabs.
		Managers();
		// For example, level_endless_1 gives endless true and tutorial false, level_E1_L1 gives
		// the reverse, and level_E1_L2 gives both false. Only that one exact name turns the
		// tutorial on.
		bool endless = name.StartsWith("level_endless_"), tutorial = name == "level_E1_L1";
		Script<PowerUpManager>("PowerUpManager");
		// The tutorial flag decides whether the track also gets its six prompt obstacles.
		Track(tutorial);
		AudioManagerInGame audio = Script<AudioManagerInGame>("AudioManagerInGame");
		// Five AudioSources go on the manager's own object. The menu scene instead puts three on
		// its camera.
		for (int i = 0; i < 5; i++) audio.gameObject.AddComponent<AudioSource>();
		audio.backgroundMusicVolume = audio.soundEffectsVolume = 1f;
		Clips(audio);

		PopUpGUIController popup = PopUp();
		IAPStore store = Store();
		// The THC store opened from the revive offer closes back to it.
		GameObject close = Obj("closeButton", store.transform, typeof(tk2dSprite));
		close.GetComponent<tk2dSprite>().SetSprite("Store_Close");
		// Tapping close sends CloseReviveCostPanel to the store script.
		Button(close, store, "CloseReviveCostPanel");
		ReviveGUIController revive = Script<ReviveGUIController>("Revive");
		// Fill comes before Art and Button here, because both read revive.singleButton.
		Fill(revive);
		Art(revive, "singleButton", "Revive_Button");
		Button(revive.singleButton, revive, "buttonRevivePressed");
		IntroManager intro = Script<IntroManager>("IntroManager");
		// Story sets both the intro steps and the outro options. The endless check below then
		// replaces only introSteps, so the outros survive in every case.
		Story(intro);
		// An endless run has no story: it starts with the countdown.
		if (endless) intro.introSteps = new IntroStep[0];
		Fill(intro);
		// Four pairs of field and sprite name.
		Art(intro, "nextButtonObject", "Intro_Next", "skipButtonObject", "Intro_Skip", "failureSuggestionBackground", "Outro_Suggestion", "failureCharlieImage", "Outro_Charlie");
		Button(intro.nextButtonObject, intro, "next");
		Button(intro.skipButtonObject, intro, "skip");
		// The failure outro's power-up suggestion leads to the garage.
		Button(intro.failureSuggestionBackground, intro, "GoToGarage");
		// i runs from 1 to 3. textBoxTallAnswer1back sends option1Touched, and so on, one for each
		// of the three quiz answers Story gives the second step.
		for (int i = 1; i <= 3; i++)
		{
			Art(intro, "textBoxTallAnswer" + i + "back", "Intro_Answer");
			Button(Get(intro, "textBoxTallAnswer" + i + "back"), intro, "option" + i + "Touched");
		}

		GUIManagerInGame gui = Script<GUIManagerInGame>("HUD");
		// The HUD links the store, revive and pop-up objects, so those are built above it.
		gui.iapPanel = store.gameObject;
		gui.revivePanel = revive.gameObject;
		gui.popupScreen = popup.gameObject;
		Fill(gui);
		// Hud runs after Fill(gui) because it reparents and dresses the objects held in gui's
		// fields.
		Hud(gui);

		// After the story, the HUD and the track: its Start starts them.
		GameManager game = Script<GameManager>("GameManager");
		// Only the endless case sets gaimAim. Other levels keep whatever value GameManager starts
		// with.
		if (endless) game.gaimAim = GameAim.Endless;
		game.showTutorial = tutorial;

		// Outro builds each of these inactive, one with isSuccess true and one with it false.
		game.outroSequenceSuccess = Outro("OutroSuccess", true);
		game.outroSequenceFailure = Outro("OutroFailure", false);
		Scenery();

		// Maps each click type to the object its button goes under. Resume, Restart, EndGame and
		// the quality and shadow toggles all sit on the pause panel, so they are shown and hidden
		// along with it.
		Dictionary<ClickTypeInGame, GameObject> holders = new Dictionary<ClickTypeInGame, GameObject>
		{
			{ ClickTypeInGame.Pause, gui.pauseButton },
			{ ClickTypeInGame.Resume, gui.pausePanel },
			{ ClickTypeInGame.Restart, gui.pausePanel },
			{ ClickTypeInGame.EndGame, gui.pausePanel },
			{ ClickTypeInGame.ToggleQualityUp, gui.pausePanel },
			{ ClickTypeInGame.ToggleQualityDown, gui.pausePanel },
			{ ClickTypeInGame.ToggleShadows, gui.pausePanel },
			{ ClickTypeInGame.EndGameFromRevive, revive.gameObject },
			{ ClickTypeInGame.ShareFacebook, intro.facebookShareLevelCompleted },
			{ ClickTypeInGame.ShareFacebookHighScore, intro.facebookShareEndlessHighScore },
		};
		GameObject others = Obj("Buttons", gui.transform);
		// A click type missing from holders falls back to the Buttons object under the HUD.
		Buttons<GUIClickEventReceiverInGame, ClickTypeInGame>(c => holders.TryGetValue(c, out GameObject g) ? g : others);
		// Each button on a panel shows its click type.
		foreach (GameObject g in EngineHost.Objects)
		{
			GUIClickEventReceiverInGame button = g.GetComponent<GUIClickEventReceiverInGame>();
			// A receiver under Buttons gets no sprite. One under any other parent gets a sprite
			// named after its click type: ClickTypeInGame.Pause gives the sprite Pause.
			if (button != null && g.transform.parent != others.transform) g.AddComponent<tk2dSprite>().SetSprite(button.clickType.ToString());
		}
	}

	// The HUD's parts by the panel that holds them, so they show and hide with it.
	static readonly string[][] HudPanels =
	{
		new[] { "inGameTopPanel", "inGameScore", "inGameCoins", "inGameSecondaryCoins" },
		new[] { "inGameLeftPanel", "riderImage", "inGameActivePowerUp" },
		new[] { "inGameActivePowerUp", "inGameActivePowerUpAmount" },
		new[] { "inGameRightPanel", "progressImage", "progressPointer", "speedText" },
		new[] { "pausePanel", "pauseScore", "pauseCoins", "pauseSecondaryCoins", "pauseAimText", "pauseAimInstanceParent", "pauseAlpha" },
		new[] { "endGamePanel", "endGameScore", "endGameCoins", "endGameSecondaryCoins" },
		new[] { "inGameAimPanel", "inGameAimText", "inGameAimItemPreview" },
		new[] { "inGameMissionsPanel", "inGameMissionsMissionComplete" },
		new[] { "tutorialPanel", "tutorialPanelArrowsLeft", "tutorialPanelArrowsRight", "tutorialPanelArrowsUp", "tutorialPanelArrowsDown", "tutorialPanelFinger", "tutorialShootPanel", "tutorialGoonPanel", "tutorialLabel" },
		new[] { "tutorialShootPanel", "tutorialShootArrow", "tutorialShootText1", "tutorialShootText2", "tutorialShootText3", "tutorialShootTap" },
		new[] { "tutorialGoonPanel", "tutorialGoonText1", "tutorialGoonText2", "tutorialGoonTap" },
	};

	/// <summary>The HUD's panels with their parts, and the tutorial's prompts (hidden until their step shows them).</summary>
	static void Hud(GUIManagerInGame gui)
	{
		// Each row names the panel first and its parts after it. For example, row one puts
		// inGameScore, inGameCoins and inGameSecondaryCoins under inGameTopPanel.
		foreach (string[] panel in HudPanels)
		{
			// Some names are a part in one row and a panel in another, so the tree nests.
			// inGameActivePowerUp goes under inGameLeftPanel and then takes
			// inGameActivePowerUpAmount. tutorialShootPanel and tutorialGoonPanel nest the same
			// way under tutorialPanel.
			for (int i = 1; i < panel.Length; i++) Get(gui, panel[i]).transform.parent = Get(gui, panel[0]).transform;
		}
		// "Left" gives tutorialPanelArrowsLeft the sprite Tutorial_SwipeLeft, and likewise for the
		// other three.
		foreach (string arrows in new[] { "Left", "Right", "Up", "Down" }) Get(gui, "tutorialPanelArrows" + arrows).GetComponent<tk2dSprite>().SetSprite("Tutorial_Swipe" + arrows);
		gui.tutorialShootArrow.SetSprite("Tutorial_ShotArrow");
		gui.tutorialShootTap.GetComponent<tk2dSprite>().SetSprite("Tutorial_Tap");
		gui.tutorialGoonTap.GetComponent<tk2dSprite>().SetSprite("Tutorial_Tap");
		string[] texts = { "Grab a laser power-up", "Your shots show here", "Tap to shoot!", "Goons ahead! Shoot them down", "" };
		GameObject[] prompts = { gui.tutorialShootText1, gui.tutorialShootText2, gui.tutorialShootText3, gui.tutorialGoonText1, gui.tutorialGoonText2, gui.tutorialShootArrow.gameObject };
		// texts has five entries and prompts has six. The i < texts.Length check gives text to the
		// first five and leaves the shoot arrow, which is a sprite, without any. All six are then
		// hidden.
		for (int i = 0; i < prompts.Length; i++)
		{
			if (i < texts.Length) prompts[i].GetComponent<tk2dTextMesh>().text = texts[i];
			prompts[i].SetActive(false);
		}
	}

	/// <summary>The story: two intro steps (the second a quiz) and one step for each outro.</summary>
	static void Story(IntroManager intro)
	{
		intro.failureString = "failure.DriveDistance";
		intro.introSteps = new[]
		{
			Step("IntroBackground1", "intro.step1", TextBubbleColor.Throttle_yellow, SpeechBubbleTipPosition.LeftL, "ThrottleBike2"),
			Step("IntroBackground1", "intro.step2", TextBubbleColor.Modo_blue, SpeechBubbleTipPosition.CenterL, "Modo2"),
		};
		// Step gives every step an empty answers array. Only the second step gets these three, and
		// answer2 is the one marked correct.
		intro.introSteps[1].answers = new[]
		{
			new IntroStepAnswer { answerText = "intro.answer1" },
			new IntroStepAnswer { answerText = "intro.answer2", isCorrect = true },
			new IntroStepAnswer { answerText = "intro.answer3" },
		};
		// Each outro has a single option, one for success and one for failure.
		intro.outroSuccessOptions = new[] { Step("OutroBackground", "outro.success", TextBubbleColor.Vinnie_red, SpeechBubbleTipPosition.RightL, "VinnieBike2") };
		intro.outroFailureOptions = new[] { Step("OutroBackground", "outro.failure", TextBubbleColor.Karbunkle_Gray, SpeechBubbleTipPosition.RightR, "Karbunkle") };
	}

	static IntroStep Step(string background, string text, TextBubbleColor color, SpeechBubbleTipPosition tip, string character)
	{
		// Every step has one character. It starts at x = -2, fades in with FadeAll and fades out.
		CharacterStep who = new CharacterStep { characterPrefab = character, startingPosition = new Vector3(-2f, 0f, 0f), animationIn = CharacterStepAnimationIn.FadeAll, animationOut = CharacterStepAnimationOut.Fade };
		// characterInstances and answers start as empty arrays rather than null.
		return new IntroStep { backgroundImage = background, characterText = text, textBackColor = color, textBackTipPosition = tip, characters = new[] { who }, characterInstances = new GameObject[0], answers = new IntroStepAnswer[0] };
	}

	/// <summary>The cut-scene that ends a run, with a marker for the rider and the two other bikers.</summary>
	static OutroSequenceControl Outro(string name, bool success)
	{
		OutroSequenceControl outro = Script<OutroSequenceControl>(name);
		outro.isSuccess = success;
		// Fill runs before the Animation is added.
		Fill(outro);
		outro.animation = outro.gameObject.AddComponent<Animation>();
		// The object is deactivated last, so the outro stays hidden until something activates it.
		outro.gameObject.SetActive(false);
		return outro;
	}

	/// <summary>Scenery by the road: billboards facing the camera, a turning dish, the seasonal materials.</summary>
	static void Scenery()
	{
		// The Scenery root carries the shader manager, perf counter and lens flare mover. Every
		// other scenery object below is its child.
		Transform scenery = Obj("Scenery", null, typeof(ShaderManager), typeof(perfCounter), typeof(LensFlareMover)).transform;
		Obj("Billboard", scenery, typeof(MeshRenderer), typeof(CameraFacingBillboard));
		CameraFacingBillboardTurning sign = Obj("TurningSign", scenery, typeof(MeshRenderer), typeof(CameraFacingBillboardTurning)).GetComponent<CameraFacingBillboardTurning>();
		sign.turnSpeed = 90f;
		// The turning sign's rotObject is its own child, Wheel, and it turns at 90.
		sign.rotObject = Obj("Wheel", sign.transform);
		Obj("Dish", scenery, typeof(MeshRenderer), typeof(DishTurn));
		MaterialRandomiser building = Obj("Building", scenery, typeof(MeshRenderer), typeof(MaterialRandomiser)).GetComponent<MaterialRandomiser>();
		// The plain and holiday sets each have two materials.
		building.materials = new[] { new Material { name = "Brick" }, new Material { name = "Glass" } };
		building.holidayMaterials = new[] { new Material { name = "BrickLights" }, new Material { name = "GlassLights" } };
		// There are two weights, as many as there are materials in each set.
		building.probability = new[] { 1f, 3f };
	}
}
