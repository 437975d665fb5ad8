/*
 * Runs each test scene with scripted input and checks the text that Play.Run returns for screen:
 * the pet's curState after clicks, the Num text after taps, and the player's shown pose after
 * keys.
 */
using Xunit;

public class TestScenesTests
{
	[Fact]
	public void TestScenesAnimationNumChangeAndPlayerUni2DAnswerTheirInput()
	{
		Play.Start("TestAnimation");
		Assert.Contains("Pet curState=1", Play.Run("click Pet", "screen"));
		// After a wait of 1, a second click brings curState back from 1 to 0.
		Assert.Contains("Pet curState=0", Play.Run("wait 1", "click Pet", "screen"));

		Play.Start("TestNumChange");
		Assert.Contains("Num \"2\"", Play.Run("tap 100 100", "wait 2", "screen"));
		Assert.Contains("Num \"0\"", Play.Run("tap 100 100 right", "wait 2", "screen"));

		Play.Start("PlayerUni2D");
		Assert.Equal("Player\n  Run\n", Play.Run("key R", "screen"));
		Assert.Equal("Player\n  Flat\n", Play.Run("key F", "screen"));
	}
}
