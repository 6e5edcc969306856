// Stand-in for Google Play Games (GooglePlayGames.BasicApi.ResponseStatus); the game holds the rest
// of that namespace itself.
namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus
	{
		Success = 1,
		SuccessWithStale = 2,
		LicenseCheckFailed = -1,
		InternalError = -2,
		NotAuthorized = -3,
		VersionUpdateRequired = -4,
		Timeout = -5,
	}
}
