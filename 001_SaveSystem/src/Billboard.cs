/*
 * Each frame, points this object's forward along the main camera's back direction and matches its
 * up to the camera's up.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    void Update()
    {
        transform.LookAt(transform.position + R.get.cameraManager.cameraMain.transform.rotation * Vector3.back,
            R.get.cameraManager.cameraMain.transform.rotation * Vector3.up);

        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles);
    }
}
