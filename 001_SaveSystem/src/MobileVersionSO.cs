using UnityEngine;
using Sirenix.OdinInspector;

public class MobileVersionSO : ScriptableObject
{
	public string androidbundleVersionCode;
	public string iosBuildNumber;
	public string[] androidAssetBundles;

	/// <summary>
	/// Loads the runtime asset but ignores it and always returns "(n.a.)".
	/// </summary>
	public static string GetCurrentVersion()
	{
		Resources.Load<MobileVersionSO>("MobileVersionRuntime");
		return "(n.a.)";
	}

    public static string[] GetAndroidAssetBundles()
    {
		// Always returns an empty array, whatever the asset holds.
		Resources.Load<MobileVersionSO>("MobileVersionRuntime");
		return new string[0];
    }

	/// <summary>
	/// Editor button methods with empty bodies.
	/// </summary>
	[Button("Update ANDROID version", ButtonSizes.Small), GUIColor(.75f, .75f, 1f, 1f)]
	public static void UpdateAndroidVersion()
	{

	}

	[Button("Update iOS version", ButtonSizes.Small), GUIColor(.75f, .75f, 1f, 1f)]
	public static void UpdateiOSVersion()
	{
   
	}

	[Button("Update ANDROID AssetBundles", ButtonSizes.Small), GUIColor(.75f, .75f, 1f, 1f)]
    public static void UpdateAndroidAssetBundles()
    {
   
    }
}
