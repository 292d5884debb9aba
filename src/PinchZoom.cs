/*
 * Zooms an orthographic camera by the change in distance between two touching fingers.
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour
{
    public Camera camera;
    public float zoomSpeed = .01f;
    public float retardation = 4;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.touchCount == 2)
        {
            Touch firstTouch = Input.GetTouch(0);
            Touch secondTouch = Input.GetTouch(1);

            Vector2 firstTouchPrevPos = firstTouch.position - firstTouch.deltaPosition;
            Vector2 secondTouchPrevPos = secondTouch.position - secondTouch.deltaPosition;

            float prevMagnitude = (firstTouchPrevPos - secondTouchPrevPos).magnitude;
            float currentMagnitude = (firstTouch.position - secondTouch.position).magnitude;

            // The value is positive when the fingers move together. For example, 300 px before and
            // 200 px now gives 100, which adds 100 * 0.01 / 4 = 0.25 to orthographicSize and zooms
            // out.
            float difference = prevMagnitude - currentMagnitude;

            camera.orthographicSize += difference * zoomSpeed / retardation;
            // Keeps the size within 2 to 20.
            camera.orthographicSize = Mathf.Max(camera.orthographicSize, 2.0f);
            camera.orthographicSize = Mathf.Min(camera.orthographicSize, 20.0f);
        }
    }
}
