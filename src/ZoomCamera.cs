/*
 * Zooms an orthographic camera with the mouse wheel. Scrolling moves a target size, clamped
 * between minDistance and maxDistance, and the actual size eases toward it at scrollSpeed units
 * per second.
 */
using UnityEngine;

public class ZoomCamera : MonoBehaviour {
    [SerializeField]
    float distance;
    [SerializeField]
    float desDistance;
    [SerializeField]
    float minDistance = 3f;
    [SerializeField]
    float maxDistance = 10f;
    [SerializeField]
    float scrollSpeed = 10f;

    Camera cam;
	// Use this for initialization
	void Start () {
        cam = GetComponent<Camera>();
        distance = cam.orthographicSize;
        desDistance = distance;
	}
	
	// Update is called once per frame
	void Update () {
        // Scrolling up (positive y) lowers the target size, which zooms in.
        desDistance -= Input.mouseScrollDelta.y;
        if (desDistance < minDistance)
            desDistance = minDistance;
        if (desDistance > maxDistance)
            desDistance = maxDistance;
        UpdateSizeValue(desDistance);
        cam.orthographicSize = distance;
	}

    void UpdateSizeValue(float target)
    {
        if (target != distance)
        {
            // For example, scrollSpeed 10 at 60 fps gives steps of about 0.17. If a step passes
            // the target, distance snaps onto it, so the size does not oscillate.
            float scrollStep = scrollSpeed*Time.deltaTime;
            bool wasIncrease = target > distance;
            // Adds the step when the size is growing and subtracts it when shrinking.
            distance -= wasIncrease ? -scrollStep : scrollStep;
            if( (wasIncrease && target <distance) || (!wasIncrease && target > distance) )
            {
                distance = target; 
            }
            cam.orthographicSize = distance;
        }
    }
}
