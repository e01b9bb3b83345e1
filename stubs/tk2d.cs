// Stand-in of 2D Toolkit's sprite, camera and button (not the toolkit itself): only the members that
// the game's scripts use, plus the sprite name a host reads back.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string spriteName;
    public Color color = new Color(1f, 1f, 1f, 1f);
    public int SortingOrder;

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}

public class tk2dCamera : MonoBehaviour
{
    public float ZoomFactor = 1f;
}

/// <summary>
/// A click (press and release on its collider) sends messageName to targetObject, while the button
/// is enabled.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName = "";

    void OnMouseUp()
    {
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (targetObject != null && GetComponent<BoxCollider>().bounds.Contains(point.x, point.y))
            targetObject.SendMessage(messageName);
    }
}
