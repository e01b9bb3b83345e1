/*
 * Drives one step's screen: Start shows the loading screen and logs the screen name, the bone
 * picker button shows the first pointer and enables the tray's box collider, and callShowNextTool
 * plays the completion sound and reveals the balloons and Next button. Both navigation methods
 * reset the shared GameManager tool counter before they load another scene.
 */
using UnityEngine;

public class RibsJoiningScene : MonoBehaviour
{
    public GameObject BonePicker;
    public GameObject BonePointer1, BonePointer2, BonePointer3;
    public GameObject tray;
    public GameObject nextButton, Balloons;
    public GameObject LoadingScreen;
    public tk2dCamera MyCamera;
    
    // Use this for initialization
    void Start()
    {
        LoadingScreen.SetActive(true);
        DMAD.Instance.LogScreen("Ribs Joining Scene");
    }

    #region toggle pointers
    public void BonePickerBtnPressed()
    {
        BonePointer1.SetActive(true);
        tray.GetComponent<BoxCollider>().enabled = true;
    }
  
    #endregion

    /// <summary>
    /// The bone picker is the last tool: when it leaves, the reward and Next button show.
    /// </summary>
    public void callShowNextTool()
    {
        SoundEffectHelper.Instance.ToolCompletionSound();
        Balloons.SetActive(true);
        nextButton.SetActive(true);
    }

    #region Next Previous Buttons
    public void NextScene()
    {
        GameManager.Instance.ToolCounter = 0;
        // StageSelected is set from SaveplayerPrefs, and that same value is saved under
        // "stagesUnlocked".
        GameManager.Instance.StageSelected = GameManager.Instance.SaveplayerPrefs;
        PlayerPrefs.SetInt("stagesUnlocked", GameManager.Instance.StageSelected);
        Application.LoadLevel("skinJoiningScene");
    }

    public void PreviousScene()
    {
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel("HeartReplaceScene");
    }
    #endregion
}
