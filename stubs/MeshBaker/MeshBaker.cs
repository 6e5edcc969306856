// Stand-in for Mesh Baker (MB3_MeshBaker, namespace MBMC): the baker component is there to be found;
// it bakes nothing.
using UnityEngine;

public class MB3_MeshBaker : MonoBehaviour { }

namespace MBMC
{
	// Imported by the game, no member used.
	static class Placeholder { }
}
