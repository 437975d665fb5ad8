// Stands in for the Game Center sign-in bridge IOSManager (namespace ws.winx.platform): Login signs the local
// player in at once and keeps that it did.
namespace ws.winx.platform
{
	public static class IOSManager
	{
		public static bool signedIn;

		public static void Login() { signedIn = true; }
	}
}
