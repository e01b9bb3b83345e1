using UnityEngine;

public enum Zoom { zoomIn, zoomOut }

/// <summary>
/// Sits on the tk2dCamera's object. While enabled it zooms in up to zoomLimit, speed a second;
/// with Zooming set to zoomOut it zooms back to 1.
/// </summary>
[RequireComponent(typeof(tk2dCamera))]
public class ZoomCamera : MonoBehaviour
{
    public Zoom Zooming;
    public float zoomLimit = 1.5f, speed = 0.5f;

    void Update()
    {
        tk2dCamera cam = GetComponent<tk2dCamera>();
        if (Zooming == Zoom.zoomIn)
            cam.ZoomFactor = Mathf.Min(cam.ZoomFactor + speed * Time.deltaTime, zoomLimit);
        else
            cam.ZoomFactor = Mathf.Max(cam.ZoomFactor - speed * Time.deltaTime, 1f);
    }
}
