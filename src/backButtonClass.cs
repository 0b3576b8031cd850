/*
 * Makes a button that shrinks and greys out while pressed. Dragging off it undoes that and
 * releases focus. Lifting the touch restores it and loads the scene named in backScene, and shows
 * a full-screen ad when leaving either decorate scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class backButtonClass : MonoBehaviour, ITouchable {

    public string backScene; 

    bool mustFocus = true;

    Vector3 baseScale;

    float scale = 0.8f;

    public bool MustFocus {
        // The setter ignores assigned values, so MustFocus always reads true.
        set { }
        get { return mustFocus; }
    }

    public bool TouchBegan(Vector2 touchPosition) {

        GetComponent<AudioSource>().Play();

        // The scale is captured at every touch start so TouchMoved and TouchEnded can restore it.
        // With scale 0.8, a 1,1,1 button becomes 0.8,0.8,1 and z is left alone.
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

        SceneManager.LoadScene(backScene);

        // LoadScene finishes in the next frame, so the active scene here is still the one being
        // left.
        if (SceneManager.GetActiveScene().name == "chocolateDecorateScene" || SceneManager.GetActiveScene().name == "gumDecorateScene") {
            //interstitial
            globalScript.showFullScreenAd();
        }

        return false;
    }
}
