/*
 * Holds the platform hooks without calling any platform API: Init sets the static okInit flag
 * once, GetLanguage returns an empty string, TriggerAchievement only logs its id, and Update and
 * Quit do nothing.
 */
using System;
using UnityEngine;

/// <summary>
/// Stub of the Steam integration: no platform API is called.
/// </summary>
public class SteamManager : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance shares it and any later Init call returns at once.
	/// </summary>
	public static bool okInit;

	public void Init()
	{
        if (okInit)
        {
		    return;
        }

		try
		{			
			okInit = true;
		}
		catch (System.Exception e)
		{
			Debug.Log("<color=red>ERROR: </color> Steam Init");
			Debug.LogException(e, this);
		}
	}

	public string GetLanguage()
	{
		try
		{
			return string.Empty;
		}
		catch (System.Exception e)
		{
			Debug.Log("<color=red>ERROR: </color> Steam Language");
			Debug.LogException(e, this);
			return string.Empty;
		}
	}

	void Update()
	{
	}

	public void TriggerAchievement(string achID)
	{
		Debug.Log("[steam] TriggerAchievement " + achID);
	}

	public void Quit()
	{

	}
}
