using UnityEngine;
using Sirenix.OdinInspector;

public class MaterialReplacer : MonoBehaviour
{
    [SerializeField] bool includeMeshRenderers = true;
    [SerializeField] bool includeSkinnedMeshRenderers = true;
    [SerializeField] Material find;
    [SerializeField] Material replace;

    /// <summary>
    /// Only sharedMaterials are changed, so the assets themselves are not edited and no
    /// per-renderer instances are made. Only the renderer kinds that the flags include are handled.
    /// </summary>
    [Button("Find and replace", ButtonSizes.Small)]
    void FindAndReplace() {
        var allRenderers = gameObject.GetComponentsInChildren<Renderer>();

        for (var i = 0; i < allRenderers.Length; i++) {
            if (!(includeMeshRenderers && allRenderers[i] is MeshRenderer || includeSkinnedMeshRenderers && allRenderers[i] is SkinnedMeshRenderer)) {
                continue;
            }
            // A new array is assigned because changing the returned sharedMaterials array in
            // place would not apply to the renderer.
            Material[] newMaterials = new Material[allRenderers[i].sharedMaterials.Length];
            for (var j = 0; j < allRenderers[i].sharedMaterials.Length; j++) {
                if (allRenderers[i].sharedMaterials[j] == find) {
                    newMaterials[j] = replace;
                    Debug.Log(allRenderers[i].gameObject.name + " replaced from " + find.name + " to " + replace.name + " (" + allRenderers[i].GetType().Name + ")");
                } else {
                    newMaterials[j] = allRenderers[i].sharedMaterials[j];
                }
            }
            allRenderers[i].sharedMaterials = newMaterials;
        }
    }
}
