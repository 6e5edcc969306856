/*
 * Serializable position, Euler rotation and scale for one fog sphere.
 */
using UnityEngine;

[System.Serializable]
public class FogSphereData
{
    public Vector3 position;
    public Vector3 rotation;
    public Vector3 scale;
}
