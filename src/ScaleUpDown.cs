using UnityEngine;

/// <summary>
/// While enabled, pulses its object's scale up by pulseScale and back, time seconds each way.
/// </summary>
public class ScaleUpDown : MonoBehaviour
{
    public float pulseScale = 1.1f, time = 0.5f;

    void OnEnable()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x * pulseScale, "y", transform.localScale.y * pulseScale,
            "time", time, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
    }

    void OnDisable()
    {
        iTween.Pause(gameObject, "ScaleTo");
    }
}
