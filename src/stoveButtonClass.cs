using UnityEngine;

/// <summary>
/// The stove in the mixing kitchens. Released once every ingredient is in the pan (mixState
/// "waitingForPanHeat"), it turns on and mixing starts; at any other time the release does nothing.
/// </summary>
public class stoveButtonClass : MonoBehaviour, ITouchable {

    bool mustFocus = true;

    Vector3 baseScale;

    float scale = 0.8f;

    public bool MustFocus {
        set { }
        get { return mustFocus; }
    }

    public bool TouchBegan(Vector2 touchPosition) {

        baseScale = transform.localScale;

        transform.localScale = new Vector3(baseScale.x * scale, baseScale.y * scale, baseScale.z);

        GetComponent<Renderer>().material.color = new Color(0.7f, 0.7f, 0.7f);
        return false;
    }

    public bool TouchMoved(Vector2 touchPosition, bool isInBounds) {
        if (!isInBounds) {
            transform.localScale = baseScale;
            GetComponent<Renderer>().material.color = new Color(1, 1, 1);

            touchController.FocusObject = null;
        }

        return false;
    }

    public bool TouchEnded(Vector2 touchPosition) {

        transform.localScale = baseScale;
        GetComponent<Renderer>().material.color = new Color(1, 1, 1);

        touchController.FocusObject = null;

        if (globalScript.mixState == "waitingForPanHeat")
            globalScript.mixState = "startMixing";

        return false;
    }
}
