/*
 * Applies per-layer culling distances and the occlusion culling setting to four cameras once at
 * start. Each layerNumber entry picks a slot in a 32-slot distance array, and the same index in
 * layerDistance gives its distance; slots left at 0 use the camera's far clip plane.
 */
using UnityEngine;

public class layerCulling : MonoBehaviour {

	[Header("Culling Settings")]
	public bool enableShorterCulling;
	public int[] layerNumber;
	public int[] layerDistance;
	
	
	[Header("Cameras")]
	public Camera walkCam;
	public Camera orbitCam;
	public Camera animStartCam;
	public Camera animWalkCam;

	public bool disableCulling = true;

	void Start () {
		if (enableShorterCulling) {
			float[] distances = new float[32];
			// Each layerNumber must be 0 to 31 and layerDistance must be at least as long, or this
			// throws.
			for (int i = 0; i < layerNumber.Length; i++) {
				distances[layerNumber[i]] = layerDistance[i];
			}
		
		walkCam.GetComponent<Camera>().layerCullDistances = distances;
		orbitCam.GetComponent<Camera>().layerCullDistances = distances;
		animStartCam.GetComponent<Camera>().layerCullDistances = distances;
		animWalkCam.GetComponent<Camera>().layerCullDistances = distances;
		}
		
		if (disableCulling) {
		walkCam.GetComponent<Camera>().useOcclusionCulling = false;
		orbitCam.GetComponent<Camera>().useOcclusionCulling = false;
		animStartCam.GetComponent<Camera>().useOcclusionCulling = false;
		animWalkCam.GetComponent<Camera>().useOcclusionCulling = false;		
		}
	}
}
