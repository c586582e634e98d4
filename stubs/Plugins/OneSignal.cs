// Stand-in for the OneSignal push SDK: only the names that the game's OneSignalPlatform uses
// compile here; nothing calls them and no push is sent.
public class OneSignal
{
	public enum LOG_LEVEL
	{
	}

	public delegate void NotificationReceived();
}

namespace OneSignalPush.MiniJSON
{
	public static class Json
	{
	}
}
