/*
 * Drives fog masks from a set of sphere transforms and the materials that draw them, in the editor
 * as well as in play. The spheres are placed or tweened from the layout of a scene map for the
 * current plan, or from a Plan's own fog list, with sphere i always reading entry i. Every
 * LateUpdate copies each sphere's position, scale and Y rotation into numbered shader properties
 * on every material. Other methods switch shared material parameters between normal and mind mode,
 * and CheckIfVisible tests whether a point lies inside any sphere.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

[ExecuteAlways]
public class FogManager : MonoBehaviour
{
    public List<Material> listMaterials;
    public List<Transform> listSpheres; // All possible
    /// <summary>
    /// Shader property IDs, one per sphere in listSpheres order. Index 0 holds the ID of the
    /// property suffixed 1.
    /// </summary>
    public List<int> spherePos;
    public List<int> sphereScale;
    public List<int> sphereRot;

    private string parentSceneName;
    private int frameCounter;

    /// <summary>
    /// Because of ExecuteAlways this also runs in the editor. The ID lists are sized from
    /// listSpheres here, so listSpheres must keep that count until the next enable. For example,
    /// three spheres give sphereMaskPosition1 to sphereMaskPosition3.
    /// </summary>
    private void OnEnable()
    {
        spherePos = new List<int>();
        sphereScale = new List<int>();
        sphereRot = new List<int>();
        for (int i = 1; i <= listSpheres.Count; i++)
        {
            spherePos.Add(Shader.PropertyToID("sphereMaskPosition" + i.ToString()));
            sphereScale.Add(Shader.PropertyToID("sphereMaskScale" + i.ToString()));
            sphereRot.Add(Shader.PropertyToID("sphereMaskRotation" + i.ToString()));
        }
    }

    //-------------------------------------------------------------------------------------------------

    public void Init()
    {
        // Get our scene name
        parentSceneName = transform.parent.name;

        // Reset our mats
        ResetAllMats();
    }

    public void ResetAllMats()
    {
        foreach (var mat in listMaterials)
        {
            mat.SetFloat("_LerpTextureAB", 0);
            mat.SetFloat("_IntensityGrain", 0);
            if(parentSceneName != "Anirniq")
            {
                mat.SetColor("_BackgroundColor", Color.white);
            }
            else
            {
                mat.SetColor("_BackgroundColor", U.HexToColor("070E2D"));
            }
            mat.SetInt("_Transparent", 0);
        }
    }

    public void SetAllMatsTransparent(bool transparent)
    {
        // Turned into 0 or 1 because the shader flag is written with SetInt.
        int transparentFlag = 0;
        if (transparent) { transparentFlag = 1; }

        foreach (var mat in listMaterials)
        {
            mat.SetInt("_Transparent", transparentFlag);
        }
    }

    public void TweenMatsToSmooth()
    {
        foreach (var mat in listMaterials)
        {
            mat.DOFloat(0, "_MaskNoiseStrength", 0.2f);
        }
    }

    public void TweenMatsToWiggle()
    {
        foreach (var mat in listMaterials)
        {
            mat.DOFloat(1, "_MaskNoiseStrength", 0.25f);
        }
    }

    public void SetOnMindMode()
    {
        foreach (var mat in listMaterials)
        {
            mat.DOFloat(1, "_LerpTextureAB", 0.3f).SetEase(Ease.InOutQuad);
            mat.DOFloat(0, "_IntensityGrain", 0.3f).SetEase(Ease.InOutQuad);
            mat.DOColor(U.HexToColor("262B44"), "_BackgroundColor", 0.3f).SetEase(Ease.InOutQuad);
        }
    }

    public void HideMindMode()
    {
        foreach (var mat in listMaterials)
        {
            mat.DOFloat(0, "_LerpTextureAB", 0.3f).SetEase(Ease.InOutQuad);
            // Grain returns to 1 here, while ResetAllMats sets it to 0.
            mat.DOFloat(1, "_IntensityGrain", 0.3f).SetEase(Ease.InOutQuad);
            if (parentSceneName != "Anirniq")
            {
                mat.DOColor(Color.white, "_BackgroundColor", 0.3f).SetEase(Ease.InOutQuad);
            }
            else
            {
                mat.DOColor(U.HexToColor("070E2D"), "_BackgroundColor", 0.3f).SetEase(Ease.InOutQuad);
            }
        }
    }

    //-------------------------------------------------------------------------------------------------

    public void SetFogToMap(Scene scene)
    {
        // Position and rotation come from the current plan's map entry, but scale collapses to
        // zero so ShowFogOnMap can grow each sphere in. The map list needs at least
        // listSpheres.Count entries.
        for (int i = 0; i < listSpheres.Count; i++)
        {
            listSpheres[i].localPosition = scene.listFogMap[scene.currentPlanID][i].position;
            listSpheres[i].localRotation = Quaternion.Euler(scene.listFogMap[scene.currentPlanID][i].rotation);
            listSpheres[i].localScale = Vector3.zero;
        }
    }

    public void ShowFogOnMap(Scene scene)
    {
        for (int i = 0; i < listSpheres.Count; i++)
        {
            listSpheres[i].DOScale(scene.listFogMap[scene.currentPlanID][i].scale, 0.35f).SetEase(Ease.OutQuad);
        }
    }

    public void HideFogOnMap()
    {
        for (int i = 0; i < listSpheres.Count; i++)
        {
            listSpheres[i].DOScale(Vector3.zero, 0.25f).SetEase(Ease.InQuad);
        }
    }

    public void TweenFogToMap(Scene scene)
    {
        for (int i = 0; i < listSpheres.Count; i++)
        {
            listSpheres[i].DOLocalMove(scene.listFogMap[scene.currentPlanID][i].position, 0.6f).SetEase(Ease.OutQuad);
            listSpheres[i].DOLocalRotate(scene.listFogMap[scene.currentPlanID][i].rotation, 0.6f, RotateMode.Fast).SetEase(Ease.OutQuad);
            // Scale takes 0.85 s against 0.6 s for move and rotation, so spheres keep growing
            // after they arrive.
            listSpheres[i].DOScale(scene.listFogMap[scene.currentPlanID][i].scale, 0.85f).SetEase(Ease.OutQuad);
        }
    }

    public void TweenFogToPlan(Plan currentPlan)
    {
        for (int i = 0; i < listSpheres.Count; i++)
        {
            // TweenFogToPlanFromMap differs from this only in using 0.6 s instead of 0.4 s.
            // SetOnPlan applies the same values at once.
            listSpheres[i].DOLocalMove(currentPlan.listFog[i].position, 0.4f).SetEase(Ease.InOutQuad);
            listSpheres[i].DOLocalRotate(currentPlan.listFog[i].rotation, 0.4f, RotateMode.Fast).SetEase(Ease.InOutQuad);
            listSpheres[i].DOScale(currentPlan.listFog[i].scale, 0.4f).SetEase(Ease.InOutQuad);
        }
    }

    public void TweenFogToPlanFromMap(Plan currentPlan)
    {
        for (int i = 0; i < listSpheres.Count; i++)
        {
            listSpheres[i].DOLocalMove(currentPlan.listFog[i].position, 0.6f).SetEase(Ease.InOutQuad);
            listSpheres[i].DOLocalRotate(currentPlan.listFog[i].rotation, 0.6f, RotateMode.Fast).SetEase(Ease.InOutQuad);
            listSpheres[i].DOScale(currentPlan.listFog[i].scale, 0.6f).SetEase(Ease.InOutQuad);
        }
    }

    public void SetOnPlan(Plan currentPlan)
    {
        for (int i = 0; i < listSpheres.Count; i++)
        {
            listSpheres[i].localPosition = currentPlan.listFog[i].position;
            listSpheres[i].localRotation = Quaternion.Euler(currentPlan.listFog[i].rotation);
            listSpheres[i].localScale = currentPlan.listFog[i].scale;
        }
    }

    //-------------------------------------------------------------------------------------------------

    private void LateUpdate()
    {
        // Running after Update means transforms moved earlier in the frame reach the shaders that
        // same frame.
        UpdateFog();
        frameCounter++;
    }

    public void UpdateFog()
    {
        int sphereCount = listSpheres.Count;
        int sphereMatCount = listMaterials.Count;

        // The loop counts from 1 to match the property suffixes, so every list access uses i - 1.
        for (int i = 1; i <= sphereCount; i++)
        {
            for (int j = 0; j < sphereMatCount; j++)
            {
                // Null material slots are skipped and do not stop the loop.
                if (!(listMaterials[j] == null))
                {
                    // Position is in world space and scale is local; only the world Y Euler angle,
                    // in degrees, is passed as rotation.
                    listMaterials[j].SetVector(spherePos[i - 1], listSpheres[i - 1].position);
                    listMaterials[j].SetVector(sphereScale[i - 1], listSpheres[i - 1].localScale);
                    listMaterials[j].SetFloat(sphereRot[i - 1], listSpheres[i - 1].rotation.eulerAngles.y);
                }
            }
        }
    }

    //-------------------------------------------------------------------------------------------------

    public bool CheckIfVisible(Transform objTransform)
    {
        for (int i = 0; i < listSpheres.Count; i++)
        {
            float distance = Vector3.Distance(objTransform.position, listSpheres[i].position);
            // The largest local scale axis is treated as the diameter. A scale of (4, 2, 3) gives
            // a radius of 2, so a point exactly 2 units away counts as visible.
            float diameter = Mathf.Max(Mathf.Max(listSpheres[i].localScale.x, listSpheres[i].localScale.y), listSpheres[i].localScale.z);
            if (distance <= diameter / 2)
            {
                return true;
            }
        }
        // Also reached when listSpheres is empty. A sphere at zero scale matches only a point at
        // its exact centre.
        return false;
    }
}
