/*
 * Fills the MB3_MeshBaker on this object with the game objects of every SkinnedMeshRenderer under
 * this object, including this object itself, whose game object is active in the hierarchy. It runs
 * from an inspector button, caches the baker on first use, and replaces the baker's previous list.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

namespace SaveSystem
{
    /// <summary>
    /// Collects the active SkinnedMeshRenderer objects under this object and hands them to the
    /// MB3_MeshBaker on the same object.
    /// </summary>
    public class AddProperMeshSkinnedMeshRendererToMeshBaker : MonoBehaviour
    {
        private MB3_MeshBaker _meshBaker;
        /// <summary>
        /// Looked up lazily on first access; if no MB3_MeshBaker is on this object, the lookup
        /// repeats on every access.
        /// </summary>
        private MB3_MeshBaker meshBaker { get { if (_meshBaker == null) { _meshBaker = GetComponent<MB3_MeshBaker>(); } return _meshBaker; } }

        [Button("Add proper skinned mesh renderers to Mesh Baker", ButtonSizes.Small)]
        GameObject[] GetBakeableSkinnedMeshRenderers()
        {
            // Includes one on this object itself.
            SkinnedMeshRenderer[] skinnedMeshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
            List<GameObject> meshRenderers = new List<GameObject>();
            for (int i = 0; i < skinnedMeshRenderers.Length; i++)
            {
                SkinnedMeshRenderer smr = skinnedMeshRenderers[i];
                if (ShouldAdd(smr))
                {
                    meshRenderers.Add(smr.gameObject);
                }
            }
            // Replaces the baker's list rather than adding to it; with no active renderers it
            // becomes an empty list.
            meshBaker.objectsToCombine = meshRenderers;
            return meshRenderers.ToArray();
        }

        bool ShouldAdd(SkinnedMeshRenderer meshRenderer)
        {
            // activeInHierarchy is false when the object or any parent is inactive, so renderers
            // under an inactive parent are skipped too.
            if (!meshRenderer.gameObject.activeInHierarchy)
            {
                Debug.Log("Avoiding " + meshRenderer.name + " becasue is not active");
                return false;
            }
            return true;
        }
    }
}
