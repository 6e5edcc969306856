/*
 * Holds build numbers per platform and Android asset bundle names in a ScriptableObject. Both
 * static getters load the MobileVersionRuntime asset from Resources on every call and fall back
 * when it is absent. The three inspector buttons have empty bodies.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class MobileVersionSO : ScriptableObject
{
	public string androidbundleVersionCode;
	public string iosBuildNumber;
	public string[] androidAssetBundles;

	/// <summary>
	/// The build number of this platform from the runtime asset, or "(n.a.)" without one.
	/// </summary>
	public static string GetCurrentVersion()
	{
		MobileVersionSO runtime = Resources.Load<MobileVersionSO>("MobileVersionRuntime");
		if (runtime == null)
			return "(n.a.)";
		// Every platform other than iPhone player, the editor included, gets the Android code.
		return Application.platform == RuntimePlatform.IPhonePlayer ? runtime.iosBuildNumber : runtime.androidbundleVersionCode;
	}

    public static string[] GetAndroidAssetBundles()
    {
		MobileVersionSO runtime = Resources.Load<MobileVersionSO>("MobileVersionRuntime");
		// An empty array rather than null comes back without the asset, so callers can loop
		// without a null check.
		return runtime == null ? new string[0] : runtime.androidAssetBundles;
    }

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
