/*
 * Raises one of two static flags when this object collides with an object tagged FailResist or
 * FailResist2; JumpFall reads both and clears them after forgiving a fall.
 */
using UnityEngine;

public class FailResist : MonoBehaviour
{
    public static bool failResist1 = false;
    public static bool failResist2 = false;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("FailResist"))
        {
            failResist1 = true;
        }
        if (collision.gameObject.tag.Equals("FailResist2"))
        {
            failResist2 = true;
        }
    }

}
