using TMPro;
using UnityEngine;

public class MobileVersionTextAdder : MonoBehaviour
{
	/// <summary>
	/// Adds the mobile build number to the version text on this object.
	/// </summary>
	void Start()
	{
		GetComponent<TextMeshPro>().text += " (" + MobileVersionSO.GetCurrentVersion().Trim('(', ')') + ")";
	}
}
