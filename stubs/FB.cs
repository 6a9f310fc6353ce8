// Stand-in for the Facebook SDK's FB, a sign-in service not reached from here: never logged in.
public static class FB {
	public static bool IsInitialized { get { return false; } }

	public static bool IsLoggedIn { get { return false; } }

	public static string UserId { get { return null; } }
}
