/*
 * Lets the player drag an ingredient sprite and drop it into a pan. While held, it follows the
 * touch, greyed out and one sorting order higher; dropped outside the pan, it slides back to its
 * start. Dropped inside, most ingredients slide to the pan centre and are reparented to it. Sugar,
 * water and vanilla instead tilt over the pan edge, and Update pours four particles before the
 * item destroys itself. isDoneTouch then blocks every later touch.
 */
using UnityEngine;

public class ingredientItemClass : MonoBehaviour, ITouchable {


    public SpriteRenderer pan;
    public Sprite particle;
    public GameObject particlePrefab;

    private bool mustFocus = true;

    bool isFocus;

    Vector3 startTouch;
    /// <summary>
    /// This is the local position from Start, and moveLocal returns the item here, so moving the
    /// parent does not spoil the return.
    /// </summary>
    Vector3 startPosition;

    bool isDoneTouch;

    //for dropping particles
    bool canDropItems;
    int itemsCount;
    float itemsTime;

    //rendering
    SpriteRenderer thisRenderer;

    //audio
    AudioSource[] audioSFX;

    public bool MustFocus {
        set { }
        get { return mustFocus; }
    }

    public bool TouchBegan(Vector2 touchPosition) {
        if (isDoneTouch) return false;

        isFocus = true;
        GetComponent<SpriteRenderer>().color = new Color(0.7f, 0.7f, 0.7f);

        audioSFX[0].Play();//sparkle audio

        //render properties
        thisRenderer.sortingOrder += 1;

        startTouch = Camera.main.ScreenToWorldPoint(touchPosition);
        startTouch.z = transform.position.z;

        transform.position = startTouch;

        return false;
    }

    public bool TouchMoved(Vector2 touchPosition, bool isInBounds) {
        if (isDoneTouch) return false;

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
        if (isDoneTouch) return false;

        if (!isFocus) {
            touchController.FocusObject = null;
            return false;
        }

        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
        touchController.FocusObject = null;

        Vector3 touchVec = Camera.main.ScreenToWorldPoint(touchPosition);
        touchVec.z = transform.position.z;
        transform.position = touchVec;

        //render properties
        thisRenderer.sortingOrder -= 1;

        //if in pan then animate into pan
        if (pan.bounds.Contains(touchVec)) {
            // Set before any tween starts, so touches during the slide or pour are ignored.
            isDoneTouch = true;

            if (transform.name == "sugar" || transform.name == "water" || transform.name == "vanilla") {

                //to appear on top of pan and drop item out
                thisRenderer.sortingOrder += 1;

                LeanTween.move(gameObject, new Vector2(pan.bounds.max.x - 0.25f, pan.bounds.center.y + 2.5f), 1.0f).setEaseOutQuad();
                LeanTween.rotateZ(gameObject, 90f, 1f).setEaseOutQuad().setOnComplete(startDropItems);
            } else {
                audioSFX[1].Play();//drop audio

                LeanTween.move(gameObject, new Vector2(pan.bounds.center.x, pan.bounds.center.y), 0.25f).setEaseOutQuad();
                // Reparenting removes the item from its current parent's children;
                // ingredientsSelectClass waits for the active group's child count to reach zero.
                transform.parent = pan.transform;
            }
        } else {
            LeanTween.moveLocal(gameObject, new Vector2(startPosition.x, startPosition.y), 0.25f).setEaseOutQuad();
        }

        return false;
    }


    /// <summary>
    /// Runs when the tilt tween completes and resets the counters that Update uses to pour.
    /// </summary>
    void startDropItems() {
        canDropItems = true;

        itemsCount = 0;
        itemsTime = 0.0f;

        if (transform.name == "water") audioSFX[2].Play();//liquid audio play
    }

    /// <summary>
    /// Runs as the completion callback of the last particle's scale tween and removes the emptied
    /// item at once.
    /// </summary>
    void destroyThisObject() {
        DestroyImmediate(gameObject);
    }

    void Update() {


        if (canDropItems) {
            // Accumulates frame time and spawns at most one particle per frame every 0.25 s.
            // Subtracting instead of zeroing keeps the remainder, so a 0.3 s frame leaves 0.05 s
            // toward the next particle.
            itemsTime += Time.deltaTime;

            if (itemsTime > 0.25f) {
                itemsTime -= 0.25f;
                itemsCount++;

                GameObject newObj = Instantiate(particlePrefab);

                SpriteRenderer newRenderer = newObj.GetComponent<SpriteRenderer>();
                // Two orders below the pouring item, so particles draw beneath it.
                newRenderer.sortingOrder = thisRenderer.sortingOrder - 2;

                newRenderer.sprite = particle;
                // Each particle spawns at the lower-left corner of the item's bounds, starts tiny
                // and grows while it moves to the pan centre.
                newObj.transform.position = new Vector3(thisRenderer.bounds.min.x, thisRenderer.bounds.min.y, transform.position.z);
                newObj.transform.localScale = new Vector3(0.01f, 0.01f, 1);
                newObj.transform.parent = pan.transform;

                LeanTween.scale(newObj, new Vector2(0.5f, 0.5f), 0.5f);

                LTDescr descr = LeanTween.move(newObj, new Vector2(pan.bounds.center.x, pan.bounds.center.y), 1f);

                if (transform.name != "water") audioSFX[1].Play();

                //final object
                if (itemsCount >= 4) {

                    if (transform.name == "water") audioSFX[2].Stop();//stop water audio

                    canDropItems = false;
                    LeanTween.scale(newObj, new Vector2(1, 1), 0.5f).setDelay(1f).setOnComplete(destroyThisObject);
                } else {
                    descr.setDestroyOnComplete(true);
                }

            }

        }

    }

    void Start() {
        // Indexes 0, 1 and 2 are played, so a water item needs three AudioSources and the other
        // paths need at least two.
        audioSFX = GetComponents<AudioSource>();

        startPosition = transform.localPosition;
        thisRenderer = GetComponent<SpriteRenderer>();
    }
}
