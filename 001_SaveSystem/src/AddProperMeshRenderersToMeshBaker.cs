/*
 * Picks which MeshRenderer children of this object the MB3_MeshBaker on the same GameObject should
 * combine, and stores that list as the baker's objectsToCombine when the inspector button is
 * pressed. ShouldAdd rejects a renderer when any of its shared materials uses a shader outside the
 * allowed list, when it or a descendant has a Collider, when it is inactive in the hierarchy, or
 * when it or any ancestor carries InteractiveCharacter or InteractiveObject. A second pass keeps a
 * renderer only if no rejected renderer lies anywhere in its own subtree.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sirenix.OdinInspector;

[RequireComponent(typeof(MB3_MeshBaker))]
public class AddProperMeshRenderersToMeshBaker : MonoBehaviour
{
    [SerializeField] private Material[] allowedShaders;

    MB3_MeshBaker _meshBaker;

    /// <summary>
    /// Resolves the baker lazily on first access; RequireComponent ensures this GameObject has one.
    /// </summary>
    MB3_MeshBaker meshBaker
    {
        get
        {
            if (_meshBaker == null)
            {
                _meshBaker = GetComponent<MB3_MeshBaker>();
            }

            return _meshBaker;
        }
    }

    /// <summary>
    /// Fills allowedShadersCache first, so ShouldAdd sees it; each call appends the shaders again,
    /// which leaves duplicates but the same membership result. The result is handed to the baker.
    /// </summary>
    [Button("Add proper mesh renderers to Mesh Baker", ButtonSizes.Small)]
    GameObject[] GetBakeableMeshRenderers()
    {
        foreach (var allowedShader in allowedShaders)
        {
            allowedShadersCache.Add(allowedShader.shader);
        }

        var meshRenderers = GetComponentsInChildren<MeshRenderer>();
        var forbiddenMeshRenderers = new List<GameObject>();

        for (int i = 0; i < meshRenderers.Length; i++)
        {
            var meshRenderer = meshRenderers[i];

            if (!ShouldAdd(meshRenderer))
            {
                forbiddenMeshRenderers.Add(meshRenderer.gameObject);
            }
        }

        var result = new List<GameObject>();
        for (int i = 0; i < meshRenderers.Length; i++)
        {
            var meshRenderer = meshRenderers[i];
            // The returned transforms include the renderer's own, so a renderer rejected by
            // ShouldAdd also fails here. Example: parent A passes and its child B uses a
            // disallowed shader; B is forbidden, A's subtree contains B, so both A and B are
            // skipped.
            var childTransforms = meshRenderer.GetComponentsInChildren<Transform>();
            var intersection = forbiddenMeshRenderers.Select(v => v.transform).Intersect(childTransforms);
            if (!intersection.Any())
            {
                result.Add(meshRenderer.gameObject);
            }
            else
            {
                Debug.Log("Skipping " + meshRenderer.name + " because has a forbidden child");
            }

        }

        // The baker's previous list is replaced, not extended.
        meshBaker.objectsToCombine = result;
        return result.ToArray();
    }

    List<Shader> allowedShadersCache = new List<Shader>();

    /// <summary>
    /// Should this object be added to MB3_MeshBaker? 
    /// </summary>
    bool ShouldAdd(MeshRenderer meshRenderer)
    {
        // A single material whose shader is not in the cache is enough to reject the whole
        // renderer.
        for (int i = 0; i < meshRenderer.sharedMaterials.Length; i++)
        {
            if (!allowedShadersCache.Contains(meshRenderer.sharedMaterials[i].shader))
            {
                Debug.Log("Avoiding " + meshRenderer.name + " becasue has a forbidden shader (" +
                          meshRenderer.sharedMaterials[i].shader.name + ")");
                return false;
            }
        }

        // GetComponentsInChildren also searches the renderer's own GameObject, so a Collider on
        // the object itself rejects it too.
        if (meshRenderer.GetComponentsInChildren<Collider>().Length != 0)
        {
            Debug.Log("Avoiding " + meshRenderer.name + " becasue has Collider child");
            return false;
        }

        if (!meshRenderer.gameObject.activeInHierarchy)
        {
            Debug.Log("Avoiding " + meshRenderer.name + " becasue is not active");
            return false;
        }

        if (HasInteractiveParent(meshRenderer.gameObject))
        {
            Debug.Log("Avoiding " + meshRenderer.name + " becasue has interactive parent");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Does this gameobject have a parent that is interactive?
    /// </summary>
    bool HasInteractiveParent(GameObject go)
    {
        // The walk starts at the object itself, so an interactive component on the object counts,
        // not only one on a true parent.
        Transform currentParent = go.transform;

        while (currentParent != null)
        {
            if (currentParent.GetComponent<InteractiveCharacter>() != null ||
                currentParent.GetComponent<InteractiveObject>() != null)
            {
                return true;
            }

            currentParent = currentParent.parent;
        }

        return false;
    }
}
