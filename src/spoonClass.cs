/*
 * Makes a spoon follow the touch while held and play its sound when grabbed. On release it tweens
 * back over half a second to its starting height at x 0. ingredientsSelectClass reads the spoon's
 * first child as its tip.
 */
using UnityEngine;

public class spoonClass : MonoBehaviour, ITouchable {

    bool mustFocus = true;

    bool isFocus;

    Vector3 startPosition;

    public bool MustFocus {
        set { }
        get { return mustFocus; }
    }

    public bool TouchBegan(Vector2 touchPosition) {
        isFocus = true;

        GetComponent<AudioSource>().Play();

        Vector3 touchVec = Camera.main.ScreenToWorldPoint(touchPosition);
        touchVec.z = transform.position.z;
        transform.position = touchVec;

        return false;
    }

    public bool TouchMoved(Vector2 touchPosition, bool isInBounds) {

        // Only TouchBegan sets isFocus, so a move or end without a prior begin just releases
        // focus.
        if (!isFocus) {
            touchController.FocusObject = null;
            return false;
        }

        Vector3 touchVec = Camera.main.ScreenToWorldPoint(touchPosition);
        touchVec.z = transform.position.z;
        transform.position = touchVec;

        return false;
    }

    public bool TouchEnded(Vector2 touchPosition) {

        if (!isFocus) {
            touchController.FocusObject = null;
            return false;
        }

        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
        touchController.FocusObject = null;

        LeanTween.move(gameObject, startPosition, 0.5f);

        return false;
    }

    // Use this for initialization
    void Start () {
        // x is forced to 0 to match where ingredientsSelectClass slides the spoons in.
        startPosition = transform.position;
        startPosition.x = 0;
    }

}
