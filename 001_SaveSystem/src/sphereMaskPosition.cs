/*
 * Every LateUpdate, in edit mode as well, copies each listed sphere's world position, local scale
 * and local Y rotation angle into every listed material as numbered shader properties. Sphere i,
 * counted from 1, writes sphereMaskPosition{i}, sphereMaskScale{i} and sphereMaskRotation{i}.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class sphereMaskPosition : MonoBehaviour
{
    public List<Material> mats = new List<Material>();
    public List<Transform> sphereTransforms = new List<Transform>();
    string stringPos = "sphereMaskPosition";
    string stringScale = "sphereMaskScale";
    string stringRot = "sphereMaskRotation";

    // Update is called once per frame
    private void LateUpdate()
    {
        int sphereCount = sphereTransforms.Count;
        int materialCount = mats.Count;

        for(int i = 1; i <= sphereCount; i++)
        {
            // A null entry is skipped but still uses up its number, so a property number always
            // matches the list position plus one.
            if(sphereTransforms[i - 1] != null)
            {
                for (int j = 0; j < materialCount; j++)
                {
                    if (mats[j] != null)
                    {
                        mats[j].SetVector(stringPos + i.ToString(), sphereTransforms[i - 1].position);
                        mats[j].SetVector(stringScale + i.ToString(), sphereTransforms[i - 1].localScale);
                        mats[j].SetFloat(stringRot + i.ToString(), sphereTransforms[i - 1].localRotation.eulerAngles.y);
                    }
                }
            } 
        }
    }
}
