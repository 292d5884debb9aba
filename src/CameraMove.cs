/*
 * Pans the camera with the cross-platform input axes.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

    public float movSpeed;
    public RectTransform gameFieldRect;
    public Camera camera;
    // Update is called once per frame
    void Update ()
    {    
        // Multiplying by orthographicSize makes panning cover more world units when zoomed out, so
        // on-screen speed stays roughly the same at every zoom level.
        transform.Translate(
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal") * movSpeed * Time.deltaTime * camera.orthographicSize,
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical") * movSpeed * Time.deltaTime * camera.orthographicSize,
            0);
    }
}
