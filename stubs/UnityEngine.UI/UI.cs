// Stand-in for the engine's UI module (UnityEngine.UI): graphics hold their colour; draw nothing.
using UnityEngine;

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
	}

	public class Image : Graphic { }
}
