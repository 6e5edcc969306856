// Stand-in for Mesh Baker (MB3_MeshBaker): the baker component is there to be found
// and holds the objects that it is given to combine; it bakes nothing.
using System.Collections.Generic;
using UnityEngine;

public class MB3_MeshBaker : MonoBehaviour
{
	public List<GameObject> objectsToCombine = new List<GameObject>();
}
