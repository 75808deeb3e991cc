// Stands in for the Facebook SDK's FB class (global namespace, as the game uses it unqualified).
// Facebook sign-in is not available here: nobody is ever logged in and there is no user id.
public static class FB
{
	public static bool IsLoggedIn
	{
		get { return false; }
	}

	public static string UserId
	{
		get { return string.Empty; }
	}
}
