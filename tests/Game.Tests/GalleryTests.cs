// The gallery: unlocked items open as a character card or a mini-game (trivia quiz, phrase
// match, memory match), each ending with its score.
using InfiniteRunner.Game;
using Xunit;

/// <summary>
/// OpenGallery starts once to unlock an item in the save data, starts again past the tutorial, and
/// taps through the menu bar and gallery to that item. Each test then taps its way through a card
/// or mini-game and checks what Shown gives for paths along the way.
/// </summary>
public class GalleryTests : Session
{
	const string Gallery = "MainMenu/menuBar/galleryPanel/galleryItemsParent/GalleryItem";

	void OpenGallery(int item)
	{
		Start("MAIN");
		Data.setGalleryItemUnlocked(item);
		StartAt(TutorialIntroState.tutorialDone);
		Do("tap ShowMenuBar");
		Do("tap MenuGallery");
		Do("tap " + Gallery + item);
	}

	[Fact]
	public void GalleryListsItemsAndOpensUnlockedCards()
	{
		OpenGallery(0);
		Assert.Equal("\"Throttle\"", Shown("MainMenu/menuBar/galleryPanel/galleryItemsParent/GalleryItem0"));
		Assert.Equal("\"Locked\"", Shown("MainMenu/menuBar/galleryPanel/galleryItemsParent/GalleryItem1"));
		Assert.False(Data.isGalleryNewToLookedAt());
		Assert.Equal("\"Throttle\"", Shown("GalleryPopUp/title"));
		Assert.Equal("\"Leads the riders and never backs down from a race.\"", Shown("GalleryPopUp/mainText"));
		Assert.Equal("[Card_Mice_Header]", Shown("GalleryPopUp/topCardBanner"));
		Do("tap GalleryPopUp/singleButton");
		Assert.Null(Shown("GalleryPopUp/title"));

		Do("tap " + Gallery + 1);
		Assert.Equal("\"This gallery item is still locked. Complete levels to unlock it!\"", Shown("PopUp/mainText"));
		Assert.Null(Shown("GalleryPopUp/title"));

		// A villain's card has its family's banners.
		Do("tap PopUp/singleButton");
		Data.setGalleryItemUnlocked(3);
		Do("tap " + Gallery + 3);
		Assert.Equal("[Card_Plutarkians_Header] [Card_Plutarkians_LowerBody]", Shown("GalleryPopUp/topCardBanner") + " " + Shown("GalleryPopUp/middleCardBanner"));
	}

	[Fact]
	public void TriviaQuizCountsTheRightAnswers()
	{
		OpenGallery(6);
		Assert.Equal("\"What colour is Throttle's speech bubble?\"", Shown("GalleryPopUp/MiniGames/trivia/Trivia/questionTitle"));
		// Tapping nextQuestion with no answer chosen leaves the first question in place.
		Do("tap nextQuestion");
		Assert.Equal("\"What colour is Throttle's speech bubble?\"", Shown("GalleryPopUp/MiniGames/trivia/Trivia/questionTitle"));
		// Quiz 1's answers are 0, 1, 1, 2, 0: three right, two wrong.
		foreach (int answer in new[] { 0, 1, 1, 0, 1 })
		{
			Do("tap answer" + answer + "Bkgd");
			Do("tap nextQuestion");
		}
		Assert.Equal("\"You got 3 out of 5 correct!\"", Shown("PopUp/mainText"));
		Assert.Null(Shown("GalleryPopUp/title"));
	}

	[Fact]
	public void PhraseMatchCountsTheRightPairsAndForgetsAHalfChosenBeforeItClosed()
	{
		OpenGallery(8);
		// Phrase0 is chosen, then the pop-up is closed and the item reopened. The score of 4 below
		// holds only if that choice did not carry over.
		Do("tap Phrase0");
		Do("tap GalleryPopUp/singleButton");
		Do("tap " + Gallery + 8);
		// Face i says phrase (i + 2) % 6: four pairs right, the last two swapped.
		foreach (string pair in new[] { "Face0 Phrase2", "Phrase3 Face1", "Face2 Phrase4", "Face3 Phrase5", "Face4 Phrase1", "Face5 Phrase0" })
		{
			Do("tap " + pair.Split(' ')[0]);
			Do("tap " + pair.Split(' ')[1]);
		}
		Assert.Equal("\"You got 4 phrases right!\"", Shown("PopUp/mainText"));
	}

	[Fact]
	public void MemoryMatchTurnsMismatchesBackAndEndsWhenAllPairsAreFound()
	{
		OpenGallery(9);
		const string Card = "GalleryPopUp/MiniGames/match/MemoryMatch/Card";
		string[] face = new string[12];
		int attempts = 0, mismatched = -1;
		// The first pass taps the cards in pairs 0-1, 2-3 up to 10-11, keeping each card's face
		// and the last mismatched pair, and counts six attempts.
		for (int i = 0; i < 12; i += 2, attempts++)
		{
			Do("tap Card" + i);
			Do("tap Card" + (i + 1));
			face[i] = Shown(Card + i);
			face[i + 1] = Shown(Card + (i + 1));
			if (face[i] != face[i + 1]) mismatched = i;
		}
		// After 1.1 s a card from a mismatched pair is expected face down again.
		Do("wait 1.1");
		if (mismatched >= 0) Assert.Equal("[Card_Back]", Shown(Card + mismatched));
		for (int i = 0; i < 12; i++)
		{
			for (int j = i + 1; j < 12; j++)
			{
				// The second pass taps every equal-faced pair not matched in the first pass. For
				// example, with face[2] equal to face[5], Card2 and Card5 are tapped and attempts
				// grows by one, while a pair 0-1 that already matched is skipped.
				if (face[i] != face[j] || i % 2 == 0 && j == i + 1) continue;
				Do("tap Card" + i);
				Do("tap Card" + j);
				attempts++;
			}
		}
		// The seconds may be any number, but the count of matches must equal every attempt made in
		// both passes.
		Assert.Matches("^\"You took \\d+ seconds and " + attempts + " matches!\"$", Shown("PopUp/mainText"));
	}
}
