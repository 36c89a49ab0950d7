/*
 * Orbits this object around vehicleRoot about the world up axis by x degrees each frame. A
 * one-finger drag steers x and eases the main camera's field of view toward 50, and otherwise x
 * drifts to 0.6 while the view returns to 60.
 */
using UnityEngine;

public class MainMenuu : MonoBehaviour
{
    int gameScore { get; set; }
    public float x;
    public AudioSource menuMusic;
    public Transform vehicleRoot;
    public Material[] allRestMaterials;
    public float cameraRotateSpeed = 5f;
    void Update()
    {
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    // The drag delta is clamped to ±2 before scaling, so a 5-pixel move targets 2
                    // × 5 = 10 degrees per frame at the default speed.
                    x = Mathf.Lerp(x, Mathf.Clamp(Input.GetTouch(0).deltaPosition.x, -2, 2) * cameraRotateSpeed, Time.deltaTime * 2f);
                    Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView, 50f, 60f);
                    Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 50f, Time.deltaTime);
                }
            }
            else
            {
                x = Mathf.Lerp(x, 0.6f, Time.deltaTime * 2f);
                Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60f, Time.deltaTime);
            }
        transform.RotateAround(vehicleRoot.position, Vector3.up, x);
    }
}
