/*
 * Lets the player drag a cutting tool across a set of target colliders. Start slides the tool to
 * XPos_moveOnActive. A press records the start position and pointer offset, notifies targetObject,
 * and either resets the tool's scale or swaps its look. Each drag frame moves the tool and tests
 * collidingObject's box against every active, enabled target box. A hit disables that target's
 * collider, shows its mesh and counts a cut, and after four cuts MoveScalpelOut locks the tool,
 * sends it off-screen and has the SkinCuttingScene show the next tool.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Drag&Click object/move one object after other Control
/// </summary>
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class ScalpelDMC : MonoBehaviour
{
    public SkinCuttingScene skinCutting_Objects;
    private Vector3 screenPoint;
    private Vector3 offset;
    private Quaternion startRotation;
    public GameObject collidingObject, targetObject;
    public string targetFunction, targetFunctionOnClick;
    public AudioClip Pressing;
    public float XPos_moveOnActive;
    public float rotationDegree_OnClick, delayTime, time;
    public bool isDragging, rotateFlag, sizeFlag, changeToolFlag;
    private Vector3 startPosition;
    int scalpelCuts = 0;
    public GameObject[] collisionObjects;

    private void Start()
    {
        //add code if any object not have AddComponent and want AddComponent
        if (gameObject.GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
        }
        gameObject.GetComponent<AudioSource>().playOnAwake = false;
        gameObject.GetComponent<AudioSource>().clip = Pressing;
        startRotation = gameObject.transform.localRotation;
        // Only x is tweened; y is passed as its current value, so the tool slides horizontally
        // over one second.
        iTween.MoveTo(gameObject, iTween.Hash("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));

    }
    void OnMouseDown()
    {
        gameObject.GetComponent<AudioSource>().Play();
        startPosition = gameObject.transform.position;

        // SendMessage with no options expects targetObject to have a method named
        // targetFunctionOnClick and logs an error if nothing receives it.
        targetObject.SendMessage(targetFunctionOnClick);

        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        // The offset keeps the grab point under the pointer: a tool at (2,1) with the pointer at
        // (1.5,0.5) gives (0.5,0.5), so a later pointer at (3,2) puts the tool at (3.5,2.5).
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

        // Pausing any ScaleTo tween keeps it from overriding the scale set below; OnMouseUp
        // resumes it.
        iTween.Pause(gameObject, "ScaleTo");

        if (changeToolFlag)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(1, 1);
        }

        if (rotateFlag)
            iTween.RotateTo(gameObject, iTween.Hash("x", gameObject.transform.localRotation.eulerAngles.x, "y", gameObject.transform.localRotation.eulerAngles.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear));
    }
    void OnMouseUp()
    {
        // isDragging is set only once the tool is leaving, so a release at that point must not
        // pull the tool back to startPosition.
        if (isDragging)
        {
            return;
        }
        iTween.Resume(gameObject, "ScaleTo");

        gameObject.transform.position = startPosition;

        gameObject.transform.localScale = new Vector3(1, 1);

        gameObject.transform.rotation = startRotation;
    }
    void OnMouseDrag()
    {
        if (isDragging)
        {
            return;
        }

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;


        for (int i = 0; i <= collisionObjects.Length - 1; i++)
        {
            // A target whose collider was disabled by an earlier hit fails this test, so each
            // target counts once; the loop has no break, so overlapping targets can all count in
            // the same frame.
            if ((collidingObject != null) && (collisionObjects[i].activeSelf) && (collisionObjects[i].GetComponent<BoxCollider>() != null) && (collisionObjects[i].GetComponent<BoxCollider>().enabled))
            {
                if (collidingObject.GetComponent<BoxCollider>().bounds.Intersects(collisionObjects[i].GetComponent<BoxCollider>().bounds))
                {
                    skinCutting_Objects.scalpelPointers.GetComponent<AudioSource>().Play();

                    collisionObjects[i].GetComponent<BoxCollider>().enabled = false;

                    collisionObjects[i].GetComponent<MeshRenderer>().enabled = true;
                    scalpelCuts++;

                    // From the fourth counted hit on, MoveScalpelOut is started.
                    if (scalpelCuts >= 4)
                    {
                        StartCoroutine(MoveScalpelOut());
                    }
                    
                    // A delayTime of 0 means no CallTargetFunction callback is scheduled.
                    if (delayTime != 0)
                    {
                        Invoke("CallTargetFunction", delayTime);
                    }
                }
            }
        }
    }
    public void CallTargetFunction()
    {
        gameObject.transform.localScale = new Vector3(1, 1);

        targetObject.SendMessage(targetFunction);
    }
    IEnumerator MoveScalpelOut()
    {
        // After one second, isDragging locks drag and release, moveTo carries the tool off-screen
        // and the scene swaps in the cut result; 1.1 s later callShowNextTool advances the shared
        // tool counter.
        yield return new WaitForSeconds(1f);
        isDragging = true;
        gameObject.GetComponent<moveTo>().MoveOutOfScreen = true;
        gameObject.GetComponent<moveTo>().enabled = true;

        skinCutting_Objects.markerLine.SetActive(false);
        skinCutting_Objects.scalpelPointers.SetActive(false);
        skinCutting_Objects.cutComplete.SetActive(true);

        yield return new WaitForSeconds(1.1f);
        skinCutting_Objects.callShowNextTool();
    }
}
