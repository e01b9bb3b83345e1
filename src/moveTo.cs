using UnityEngine;

/// <summary>
/// While enabled, moves its object toward targetPosition at speed units a second; with
/// MoveOutOfScreen set it heads for outOfScreenPosition instead.
/// </summary>
public class moveTo : MonoBehaviour
{
    public Vector3 targetPosition, outOfScreenPosition;
    public float speed = 1f;
    public bool MoveOutOfScreen;

    void Update()
    {
        Vector3 target = MoveOutOfScreen ? outOfScreenPosition : targetPosition;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
    }
}
