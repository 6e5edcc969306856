/*
 * Keeps two authentication flags and logs achievement requests. Initialize marks itself
 * authenticated at once through OnAuthenticate(true), and the achievement methods only log, and
 * only when _DEBUG is on.
 */
using UnityEngine;

public class MobileAchievementsManager
{
	public static bool _DEBUG = true;

	private static bool _authenticating = false;
	private static bool _authenticated = false;

	public static void Initialize()
	{
		//when 2nd time calling, dont try to initialize again, just give the current state:
		if (!_authenticating && !_authenticated)
		{
			// OnAuthenticate sets this again and also clears _authenticating.
			_authenticated = true;
			OnAuthenticate(true);
		}
	}

	static void OnAuthenticate(bool success)
	{
		if (success)
		{
			_authenticated = true;
			_authenticating = false;
		}
		else
		{
			Debug.Log("[mob] Could not Authenticate social");
		}
	}

	public static void GetAchievement(string id)
	{
		if (_DEBUG)
			Debug.Log("[mob] GetAchievement " + id);
	}

	public static void ShowAchievements()
	{
		if (_DEBUG)
			Debug.Log("[mob] ShowAchievements");
	}
}
