/*
 * Hides the mouse cursor when the object wakes; the cursor is not locked.
 */
using UnityEngine;

public class HideCursor : MonoBehaviour
{
    void Awake()
    {
        Cursor.visible = false;
    }
}
