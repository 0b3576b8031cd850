/*
 * Takes part in touch handling but reacts to nothing: every callback returns false with no side
 * effects, and MustFocus reads true.
 */
using UnityEngine;

public class blockTouchClass : MonoBehaviour, ITouchable
{

    bool mustFocus = true;

    public bool MustFocus
    {
        set { }
        get { return mustFocus; }
    }

    public bool TouchBegan(Vector2 touchPosition)
    {
        return false;
    }

    public bool TouchMoved(Vector2 touchPosition, bool isInBounds)
    {
        return false;
    }

    public bool TouchEnded(Vector2 touchPosition)
    {
        return false;
    }
}
