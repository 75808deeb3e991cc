// Stands in for the Facebook SDK's FB class (global namespace, as the game uses it unqualified).
// There is no sign-in dialog here: the device's Facebook session is the user id the host sets in
// UserId (empty: nobody is logged in).
public static class FB
{
	public static bool IsLoggedIn
	{
		get { return !string.IsNullOrEmpty(UserId); }
	}

	public static string UserId { get; set; } = string.Empty;
}
