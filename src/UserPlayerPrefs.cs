/// <summary>
/// The per-user preference store that KakaoManager.cs names with
/// `using PlayerPrefs = UserPlayerPrefs;`, so any PlayerPrefs call in that file lands here and
/// goes on to the engine's PlayerPrefs. KakaoManager makes no such call, so no member is needed.
/// </summary>
public static class UserPlayerPrefs
{
}
