using UnityEngine;

/// <summary>
/// Drag tool: a press sends targetFunctionOnClick to targetObject. Dragged until its collider first
/// touches collisionObject's, it sets isDragging, which stops the drag and later presses, and sends
/// targetFunction. Let go before that, it goes back to where the press began.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class DragAndColide : MonoBehaviour
{
    public GameObject targetObject, collisionObject;
    public string targetFunction, targetFunctionOnClick;
    public bool isDragging;
    private Vector3 offset;
    private Vector3 startPosition;

    void OnMouseDown()
    {
        // A tool on its target ignores presses, as DragClamp and DragPin do.
        if (isDragging)
            return;
        startPosition = gameObject.transform.position;
        // A tool with no press handler leaves targetFunctionOnClick empty.
        if (!string.IsNullOrEmpty(targetFunctionOnClick))
            targetObject.SendMessage(targetFunctionOnClick);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
    }

    void OnMouseUp()
    {
        if (isDragging)
            return;
        gameObject.transform.position = startPosition;
    }

    void OnMouseDrag()
    {
        if (isDragging)
            return;

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        transform.position = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        // A hidden pointer or a disabled collider is not a target.
        BoxCollider target = collisionObject.GetComponent<BoxCollider>();
        if (collisionObject.activeInHierarchy && target.enabled && gameObject.GetComponent<BoxCollider>().bounds.Intersects(target.bounds))
        {
            // Set before the message, so a handler may clear it to let the drag go on.
            isDragging = true;
            targetObject.SendMessage(targetFunction);
        }
    }
}
