using UnityEngine;

/// <summary>
/// Moves this object to the mouse in world space as a drawn cursor and hides the system one.
/// </summary>
public class CustomCursor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Cursor.visible = false;
    }

    void FixedUpdate()
    {
        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = pos;
    }
}
