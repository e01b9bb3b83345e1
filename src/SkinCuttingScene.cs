/*
 * Runs a cutting step as a chain of tools: tool buttons show pointers, and collision callbacks
 * play each step's timed sequence. The marker step ends through MoveMarkerOut and
 * callShowNextTool, which hides the current gpTools entry and shows the next one using
 * GameManager's shared ToolCounter. The opener steps go left before right and end in
 * OpenChestWithAni, which opens the chest, zooms out and shows the balloons and Next button.
 */
using UnityEngine;
using System.Collections;

public class SkinCuttingScene : MonoBehaviour
{
    public GameObject marker, markerLine, markerPointer;
    public GameObject scalpel, scalpelPointers, cutComplete;
    public GameObject leftOpener, rightOpener, leftOpenerPointer, rightOpenerPointer, OpenChest;
    public GameObject nextButton, Balloons;
    public GameObject ToolParticle;

    public GameObject[] gpTools;
    
    public tk2dCamera MyCamera;
    
    // Use this for initialization
    void Start()
    {
        DMAD.Instance.LogScreen("Skin Cutting Scene");
    }

    #region toggle pointers
    public void MarkerBtnPressed()
    {
        markerPointer.SetActive(true);
    }
    public void ScalpelBtnPressed()
    {
        scalpelPointers.SetActive(true);
    }
    public void LeftOpenerBtnPressed()
    {
        leftOpenerPointer.SetActive(true);
    }
    public void RightOpenerBtnPressed()
    {
        rightOpenerPointer.SetActive(true);
    }
    #endregion

    #region pointers collision functions

    public void MarkerCollidedWithPointer()
    {      
        markerPointer.SetActive(false);
        markerLine.SetActive(true);
        // Enabling moveTo starts the marker's motion; MoveMarkerOut later stops it and reuses the
        // same component with MoveOutOfScreen to send the marker away.
        marker.GetComponent<moveTo>().enabled = true;
        StartCoroutine(MoveMarkerOut());
    }
    public void leftOpennerCollidedWithPointer()
    {
        gpTools[2].GetComponent<AudioSource>().Play();
        // With its collider disabled, the placed opener no longer gets mouse events; it is fixed
        // at a set local position, and only then is the right opener activated.
        leftOpener.GetComponent<BoxCollider>().enabled = false;
        leftOpenerPointer.SetActive(false);
        leftOpener.transform.localScale = new Vector3(1, 1);
        leftOpener.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        leftOpener.transform.localPosition = new Vector3(-1.04f, 0.7f, 0f);
        rightOpener.SetActive(true);
    }
    public void RightOpennerCollidedWithPointer()
    {        
        gpTools[2].GetComponent<AudioSource>().Play();
        rightOpener.GetComponent<BoxCollider>().enabled = false;
        rightOpenerPointer.SetActive(false);
        rightOpener.transform.localScale = new Vector3(1, 1);
        rightOpener.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        rightOpener.transform.localPosition = new Vector3(1.23f, 0.7f, 0f);
        // The zoom is enabled here and switched to zoomOut by OpenChestWithAni about 5 s later.
        MyCamera.GetComponent<ZoomCamera>().enabled = true;
        StartCoroutine(OpenChestWithAni());
    }

    #endregion

    #region Coroutines
    IEnumerator MoveMarkerOut()
    {
        // Timeline: the marker moves for 1.1 s and pauses 3 s, then the line's sound stops and the
        // marker exits; callShowNextTool runs 1 s after that, about 5.1 s in all.
        yield return new WaitForSeconds(1.1f);
        marker.GetComponent<moveTo>().enabled = false;
        yield return new WaitForSeconds(3f);
        markerLine.GetComponent<AudioSource>().Stop();
        marker.GetComponent<moveTo>().MoveOutOfScreen = true;
        marker.GetComponent<moveTo>().enabled = true;
        Invoke("callShowNextTool", 1f);
    }

    IEnumerator OpenChestWithAni()
    {
        yield return new WaitForSeconds(3f);
        cutComplete.SetActive(false);
        OpenChest.SetActive(true);
        iTween.MoveTo(leftOpener, iTween.Hash("x", -1.91f, "y", leftOpener.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));
        // The right opener uses leftOpener's y, so both openers end at the same height.
        iTween.MoveTo(rightOpener, iTween.Hash("x", 2.08f, "y", leftOpener.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(2f);
        MyCamera.GetComponent<ZoomCamera>().Zooming = Zoom.zoomOut;
        yield return new WaitForSeconds(2f);
        Balloons.SetActive(true);
        nextButton.SetActive(true);

    }
    #endregion
    public void callShowNextTool()
    {
        // Turning the particle off and then on restarts it.
        ToolParticle.SetActive(false);
		ToolParticle.SetActive(true);
        SoundEffectHelper.Instance.ToolCompletionSound();
        Debug.Log("show tool number = " + GameManager.Instance.ToolCounter);
        GameManager.Instance.ToolCounter++;
        // Example: ToolCounter 0 becomes 1, which hides gpTools[0] and shows gpTools[1]; gpTools
        // needs an entry at the new counter value.
        gpTools[GameManager.Instance.ToolCounter - 1].SetActive(false);
        gpTools[GameManager.Instance.ToolCounter].SetActive(true);
    }

    #region Next Previous Buttons
    public void NextScene()
    {
        GameManager.Instance.LevelId = 2;
        GameManager.Instance.ToolCounter = 0;
        int GameLevel = PlayerPrefs.GetInt("GameLevel");
        // The stored level is only ever raised: a missing key reads 0 and becomes 3, while a
        // stored 5 stays 5.
        if (GameLevel < 3)
        {
            PlayerPrefs.SetInt("GameLevel", 3);
        }
        Application.LoadLevel("LevelSelection");
    }

    public void PreviousScene()
    {
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel("LevelSelection");
    }
    #endregion
}
