/*
 * Lets the player drag a cream tool onto wound targets, one at a time. A press records the start
 * position and pointer offset, notifies targetObject, and either enlarges the tool or swaps its
 * look. Each drag frame moves the tool and tests collidingObject's box against the active, enabled
 * wounds. A hit parks the tool at that wound, deactivates the wound, and shows the drop and the
 * stain's first child; 2.2 s later CallTargetFunction unlocks the tool and enables the stain's
 * ScaleUpDown. isDragging is the shared lock that makes press, drag and release ignore input while
 * the tool is parked or leaving.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Drag&Click object/move one object after other Control
/// </summary>
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class StainsCreamDMC : MonoBehaviour
{
    public StuntScene StuntScene_Objects;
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
    int BumpsCount = 0;
    /// <summary>
    /// Index of the last wound hit; CallTargetFunction reads it because Invoke passes no arguments.
    /// </summary>
    int woundNumber;
    /// <summary>
    /// Stains is indexed with the same i as collisionObjects, so it needs an entry for every wound.
    /// </summary>
    public GameObject[] collisionObjects, Stains;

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
        iTween.MoveTo(gameObject, iTween.Hash("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));

    }
    void OnMouseDown()
    {
        // While the tool is parked at a wound or leaving, a press must not move startPosition.
        if (isDragging)
        {
            return;
        }
        gameObject.GetComponent<AudioSource>().Play();
        startPosition = gameObject.transform.position;

        targetObject.SendMessage(targetFunctionOnClick);

        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        // The offset keeps the grab point under the pointer: a tool at (2,1) with the pointer at
        // (1.5,0.5) gives (0.5,0.5), so a later pointer at (3,2) puts the tool at (3.5,2.5).
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

        iTween.Pause(gameObject, "ScaleTo");

        if (changeToolFlag)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            // The tool is enlarged to 1.2 while held; OnMouseUp or CallTargetFunction resets it to 1.
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f);
        }

        if (rotateFlag)
            iTween.RotateTo(gameObject, iTween.Hash("x", gameObject.transform.localRotation.eulerAngles.x, "y", gameObject.transform.localRotation.eulerAngles.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear));
    }
    void OnMouseUp()
    {
        if (isDragging)
        {
            return;
        }
        iTween.Resume(gameObject, "ScaleTo");

        // A release before any hit returns the tool to where the press started.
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
            if ((collidingObject != null) && (collisionObjects[i].activeSelf) && (collisionObjects[i].GetComponent<BoxCollider>() != null) && (collisionObjects[i].GetComponent<BoxCollider>().enabled))
            {
                if (collidingObject.GetComponent<BoxCollider>().bounds.Intersects(collisionObjects[i].GetComponent<BoxCollider>().bounds))
                {
                    Debug.Log("colliding" + i);
                    woundNumber = i;
                    // Locking here makes later drag frames and the release return early, so the
                    // tool stays parked until CallTargetFunction runs.
                    isDragging = true;

                    // Parks the tool 1.12 to the right of and 1.6 above the wound: a wound at
                    // (0,2,0) gives a local position of (1.12,3.6,0).
                    gameObject.transform.localPosition = new Vector3(collisionObjects[i].transform.position.x + 1.12f, collisionObjects[i].transform.position.y + 1.6f,collisionObjects[i].transform.position.z );
                    gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);

                    collisionObjects[i].GetComponent<BoxCollider>().enabled = false;
                    // A deactivated wound fails the activeSelf test, so each wound counts once.
                    collisionObjects[i].SetActive(false);

                    StuntScene_Objects.Drop.SetActive(true);

                    BumpsCount++;

                    Stains[i].transform.GetChild(0).gameObject.SetActive(true);

                    Invoke("CallTargetFunction", 2.2f);

                    // On the fourth hit MoveCreamOut waits 3 s, longer than the 2.2 s unlock, then
                    // locks the tool again and sends it out.
                    if (BumpsCount >= 4)
                    {
                        StartCoroutine(MoveCreamOut());
                    }
                    // The break limits each drag frame to one wound, so overlapping wounds are
                    // handled on separate grabs.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Unlocks dragging, hides the drop and returns the tool to where the grab started, at its rest size.
    /// </summary>
    public void CallTargetFunction()
    {
        isDragging = false;
        StuntScene_Objects.Drop.SetActive(false);
        gameObject.transform.position = startPosition;
        gameObject.transform.localScale = new Vector3(1, 1);
        // Turns on ScaleUpDown for the stain that belongs to the wound just treated.
        Stains[woundNumber].GetComponent<ScaleUpDown>().enabled = true;
    }
    IEnumerator MoveCreamOut()
    {
        yield return new WaitForSeconds(3f);
        isDragging = true;
        gameObject.GetComponent<moveTo>().MoveOutOfScreen = true;
        gameObject.GetComponent<moveTo>().enabled = true;
        // 1.1 s after the tool leaves, the StuntScene hides this tool and shows the next one.
        yield return new WaitForSeconds(1.1f);
        StuntScene_Objects.callShowNextTool();
    }
}
