using System.Collections.Generic;
using UnityEngine;

namespace SaveSystem
{
    /// <summary>
    /// Collects the active MeshRenderer objects under this object so they can be handed to the
    /// MB3_MeshBaker on the same object.
    /// </summary>
    public class AddProperMeshSkinnedMeshRendererToMeshBaker : MonoBehaviour
    {
        private MB3_MeshBaker _meshBaker;
        /// <summary>
        /// Looked up lazily on first use and cached, so the component is fetched once rather than
        /// on every access.
        /// </summary>
        private MB3_MeshBaker meshBaker { get { if (_meshBaker == null) { _meshBaker = GetComponent<MB3_MeshBaker>(); } return _meshBaker; } }

        GameObject[] GetBakeableSkinnedMeshRenderers()
        {
            // Despite the variable name, this gathers MeshRenderer components, not
            // SkinnedMeshRenderer ones, including one on this object itself.
            MeshRenderer[] skinnedMeshRenderers = GetComponentsInChildren<MeshRenderer>();
            List<GameObject> meshRenderers = new List<GameObject>();
            for (int i = 0; i < skinnedMeshRenderers.Length; i++)
            {
                MeshRenderer smr = skinnedMeshRenderers[i];
                if (ShouldAdd(smr))
                {
                    meshRenderers.Add(smr.gameObject);
                }
            }
            return meshRenderers.ToArray();
        }

        /// <summary>
        /// Only objects active in the hierarchy are kept, so a renderer under an inactive parent is
        /// skipped even if its own object is active.
        /// </summary>
        bool ShouldAdd(MeshRenderer meshRenderer)
        {
            if (!meshRenderer.gameObject.activeInHierarchy)
            {
                Debug.Log("Avoiding " + meshRenderer.name + " becasue is not active");
                return false;
            }
            return true;
        }
    }
}
