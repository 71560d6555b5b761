// The story intro, its quiz, and the fade to the run.
using Xunit;

public class IntroTests : LevelSession
{
	[Fact]
	public void TheStoryStepsOnToAQuizThatOnlyTheRightAnswerEnds()
	{
		// The level opens on its story, and after half a second the first page, the rider model
		// and the Next button show.
		Level("level_E1_L2");
		Do("wait 0.5");
		Assert.Equal("\"The goons are back on the streets. Time to ride!\"", Shown("IntroManager/textObject"));
		Assert.Equal("[ThrottleBike2]", Shown("IntroManager/centerCharacterObject/ThrottleBike2(Clone)"));
		Assert.Equal("[Intro_Next]", Shown("IntroManager/nextButtonObject"));
		Do("tap nextButtonObject");
		Do("wait 1");
		// Next swaps the story page for the quiz, whose second answer is the one that ends it.
		Assert.Null(Shown("IntroManager/textObject"));
		Assert.Null(Shown("IntroManager/nextButtonObject"));
		Assert.Equal("\"2. Coins and THC\"", Shown("IntroManager/textObjectAnswer2"));

		// A wrong answer leaves the quiz up and starts no countdown.
		Do("tap textBoxTallAnswer1back");
		Do("wait 1");
		Assert.NotNull(Shown("IntroManager/textObjectTall"));
		Assert.Null(Shown("HUD/countDownText"));

		Do("tap textBoxTallAnswer2back");
		// The right answer starts the countdown at 3, and it reaches 2 while the intro's objects
		// fade away.
		Assert.Equal("\"3\"", Shown("HUD/countDownText"));
		Do("wait 1.5");
		Assert.Null(Shown("IntroManager/textObjectTall"));
		Assert.Null(Shown("IntroManager/backgroundObject2"));
		Assert.Equal("\"2\"", Shown("HUD/countDownText"));
		Do("wait 2.5");
		// Once the countdown ends, the run scores.
		Assert.True(Number("HUD/inGameTopPanel/inGameScore") > 0);
	}
}
