/*
 * Starts the Launch scene twice, once waiting six seconds and once tapping Launch, and checks that
 * the Canvas title replaces it each time.
 */
using Xunit;

public class LaunchTests
{
	[Fact]
	public void BootGoesOnToTheTitleAfterFiveSecondsOrOnATap()
	{
		Play.Start("Launch");
		Assert.Contains("Launch", Play.Run("screen"));
		Assert.Contains("Canvas", Play.Run("wait 6", "screen"));

		Play.Start("Launch");
		string screen = Play.Run("wait 0.5", "click Launch", "wait 0.5", "screen");
		Assert.DoesNotContain("Launch", screen);
		Assert.Contains("Canvas", screen);
	}
}
