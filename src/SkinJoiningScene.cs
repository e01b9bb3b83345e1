/*
 * Runs a closing step as a chain of tools that share GameManager's ToolCounter. The left opener
 * button starts its own motion and only then enables the right opener, whose press starts
 * CloseChestWithAni. The needle and bandage buttons both show NeedlePointer, and their collision
 * callbacks tween the tool into place and start timed coroutines. The chest and needle sequences
 * end in callShowNextTool, which swaps gpTools entries, while the bandage sequence ends by showing
 * the balloons and Next button.
 */
using UnityEngine;
using System.Collections;

public class SkinJoiningScene : MonoBehaviour
{
    public GameObject needle, woundStichingAni;
    public GameObject NeedlePointer;
    public GameObject bandageRoll, bandage, cutComplete;
    public GameObject leftOpener, rightOpener, leftOpenerPointer, rightOpenerPointer, OpenChest;
    public GameObject nextButton, Balloons;
    public GameObject ToolParticle;

    public GameObject[] gpTools;
       
    public tk2dCamera MyCamera;
    
    // Use this for initialization
    void Start()
    {
        DMAD.Instance.LogScreen("Skin Joining Scene");
    }

    #region toggle pointers

    public void LeftOpenerBtnPressed()
    {
        leftOpener.GetComponent<moveTo>().enabled = true;
        leftOpenerPointer.SetActive(false);
        rightOpenerPointer.SetActive(true);
        // The right opener's button is enabled only here, so it cannot be pressed before the left
        // one.
        rightOpener.GetComponent<tk2dButton>().enabled = true;

    }
    public void RightOpenerBtnPressed()
    {
        rightOpenerPointer.SetActive(false);
        rightOpener.GetComponent<moveTo>().enabled = true;
        StartCoroutine(CloseChestWithAni());
    }
    public void NeedleBtnPressed()
    {
        NeedlePointer.SetActive(true);
    }

    public void BandageBtnPressed()
    {
        NeedlePointer.SetActive(true);
    }

    #endregion

    #region pointer collision functions
    public void NeedleCollidedWithPointer()
    {
        NeedlePointer.SetActive(false);
        // The needle tweens to (0.26, 2.5) in 0.5 s, which finishes within MoveNeedleOut's first 1
        // s wait.
        iTween.MoveTo(needle, iTween.Hash("x", 0.26f, "y", 2.5f, "time", 0.5f, "easeType", iTween.EaseType.linear));
        StartCoroutine(MoveNeedleOut());
    }
    public void BandageCollidedWithPointer()
    {
        NeedlePointer.SetActive(false);
        iTween.MoveTo(bandageRoll, iTween.Hash("x", 0.1126704f, "y", 2.65f, "time", 0.5f, "easeType", iTween.EaseType.linear));
        StartCoroutine(MoveBandageOut());
    }
    #endregion

    #region Coroutines
    IEnumerator MoveBandageOut()
    {
        // Timeline: after 1 s the roll moves and the bandage shows; the roll moves for 4 s, pauses
        // 0.5 s, then exits, and 1 s later the balloons and Next button appear, 6.5 s in all.
        yield return new WaitForSeconds(1f);
        bandageRoll.GetComponent<moveTo>().enabled = true;
        bandage.SetActive(true);
        yield return new WaitForSeconds(4f);
        bandageRoll.GetComponent<moveTo>().enabled = false;
        yield return new WaitForSeconds(0.5f);
        bandageRoll.GetComponent<moveTo>().MoveOutOfScreen = true;
        bandageRoll.GetComponent<moveTo>().enabled = true;
        yield return new WaitForSeconds(1f);
        Balloons.SetActive(true);
        nextButton.SetActive(true);
    }

    IEnumerator MoveNeedleOut()
    {
        yield return new WaitForSeconds(1f);
        needle.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(1f);
        // The stitching sound first plays 1 s after this call and then every second, until
        // CancelInvoke runs 7 s later.
        InvokeRepeating("PlayStichingSound", 1f, 1f);

        needle.GetComponent<moveTo>().enabled = true;
        woundStichingAni.SetActive(true);
        // OpenChest, which CloseChestWithAni shows, is hidden once the stitching animation is
        // active.
        OpenChest.SetActive(false);
        yield return new WaitForSeconds(7f);
        // CancelInvoke with no arguments cancels every pending Invoke on this behaviour, including
        // the repeating sound.
        CancelInvoke();
        needle.GetComponent<Animator>().enabled = false;
        needle.GetComponent<moveTo>().enabled = false;
        yield return new WaitForSeconds(1f);
        needle.GetComponent<moveTo>().MoveOutOfScreen = true;
        needle.GetComponent<moveTo>().enabled = true;
        yield return new WaitForSeconds(1f);
        callShowNextTool();
    }
    IEnumerator CloseChestWithAni()
    {
        // Timeline: the zoom is enabled after 1 s, the chest is swapped in at 3 s, the camera
        // zooms out at 5 s and the next tool appears at 7 s.
        yield return new WaitForSeconds(1f);
        MyCamera.GetComponent<ZoomCamera>().enabled = true;
        yield return new WaitForSeconds(2f);
        cutComplete.SetActive(false);
        OpenChest.SetActive(true);
        yield return new WaitForSeconds(2f);
        MyCamera.GetComponent<ZoomCamera>().Zooming = Zoom.zoomOut;
        yield return new WaitForSeconds(2f);
        callShowNextTool();

    }
    #endregion
    public void PlayStichingSound()
    {
        woundStichingAni.GetComponent<AudioSource>().Play();
    }
    public void callShowNextTool()
    {
        ToolParticle.SetActive(false);
		ToolParticle.SetActive(true);
        SoundEffectHelper.Instance.ToolCompletionSound();
        Debug.Log("show tool number = " + GameManager.Instance.ToolCounter);
        // Advancing ToolCounter by one hides the previous gpTools entry and shows the next; for
        // example, going from 1 to 2 hides gpTools[1] and shows gpTools[2].
        GameManager.Instance.ToolCounter++;
        gpTools[GameManager.Instance.ToolCounter - 1].SetActive(false);
        gpTools[GameManager.Instance.ToolCounter].SetActive(true);
    }

    #region Next Previous Buttons
    public void NextScene()
    {
        GameManager.Instance.LevelId = 4;
        GameManager.Instance.ToolCounter = 0;
        int GameLevel = PlayerPrefs.GetInt("GameLevel");
        // GameLevel is only raised to 5, never lowered.
        if (GameLevel < 5)
        {
            PlayerPrefs.SetInt("GameLevel", 5);
        }
        Application.LoadLevel("LastScene");
    }

    public void PreviousScene()
    {
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel("RibsJoiningScene");
    }
    #endregion
}
