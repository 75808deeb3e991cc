namespace FenroNia
{
	/// <summary>
	/// Result codes of the HTTP answers; 200 is success, as the other handlers test it.
	/// </summary>
	public enum HttpErrorCode
	{
		SUCCEEDED = 200,
	}
}
