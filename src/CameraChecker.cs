/*
 * Re-reads Camera.main every frame so currentCameraTransform follows whichever camera is currently
 * main.
 */
using UnityEngine;

public class CameraChecker : MonoBehaviour
{
    public Transform currentCameraTransform;

    void Update()
    {
        currentCameraTransform = Camera.main.transform;
    }
}
