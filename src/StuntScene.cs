using UnityEngine;

/// <summary>
/// Wound cut and cream scene: the scalpel, then the cream, with each finished tool revealing the
/// next entry in gpTools.
/// </summary>
public class StuntScene : MonoBehaviour
{
    public GameObject Drop, woundPointers, cutComplete, scalpelCuts;
    public GameObject ToolParticle;
    public GameObject[] gpTools;

    public void callShowNextTool()
    {
        ToolParticle.SetActive(false);
        ToolParticle.SetActive(true);
        SoundEffectHelper.Instance.ToolCompletionSound();
        Debug.Log("show tool number = " + GameManager.Instance.ToolCounter);
        GameManager.Instance.ToolCounter++;
        gpTools[GameManager.Instance.ToolCounter - 1].SetActive(false);
        gpTools[GameManager.Instance.ToolCounter].SetActive(true);
    }
}
