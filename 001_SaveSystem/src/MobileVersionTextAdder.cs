using UnityEngine;

public class MobileVersionTextAdder : MonoBehaviour
{
	/// <summary>
	/// Empty; the component does nothing at start.
	/// </summary>
	void Start()
	{
		
	}
}
