/*
 * Runs the mixing scene as a state machine kept in globalScript.mixState. Start shows the
 * ingredient group for the chosen chocolate and picks its melted sprite, slides the group in, and
 * hides the final pan below view. Update waits for the group to empty; once mixState reads
 * startMixing, it brings in the mix spoon and fades in melted chocolate as the spoon stirs. It
 * then swaps in a scoop spoon, moves scoops into the final pan, and loads the fridge scene two
 * seconds after finishing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ingredientsSelectClass : MonoBehaviour {

    public instructionsTextClass instructionsText;
    /// <summary>
    /// Indexed in parallel with this object's children, so melted sprite i belongs to group i; the
    /// list needs an entry for every child index.
    /// </summary>
    public List<Sprite> meltedIngredients;

    public GameObject mixSpoon;
    public GameObject scoopSpoon;

    public GameObject emptySprite;
    public GameObject pan;

    public GameObject finalPanGroup;
    Vector3 finalPanPosition;
    GameObject finalPanObject;
    Collider2D finalPanCollider;
    GameObject finalPanChocolate;

    GameObject activeChild;
    Sprite activeMeltedChocolate;
    SpriteRenderer activeMeltedRenderer;
    GameObject activeMeltedObj;

    Vector3 oldMixSpoonPos;

    string nameOfActiveChocolate;

    string state;
    float countToNextScene;

    //audio source
    AudioSource[] audioSFX;

    void Start() {
        //interstitial
        globalScript.showFullScreenAd();

        audioSFX = GetComponents<AudioSource>();

        globalScript.mixState = "waitingForItems";

        nameOfActiveChocolate = globalScript.objectChosen;
        // Falls back to choco_crisp when nothing was chosen, and to the first child when no child
        // has the chosen name.
        if (nameOfActiveChocolate == null) nameOfActiveChocolate = "choco_crisp";

        GameObject activeObj = transform.FindChild(nameOfActiveChocolate)?.gameObject;
        if (activeObj == null) activeObj = transform.GetChild(0).gameObject;

        // Hides every group and takes the melted sprite at the active group's index; the active
        // group is shown again below.
        for (int i = 0; i < transform.childCount; i++) {
            GameObject obj = transform.GetChild(i).gameObject;

            obj.SetActive(false);
            if (obj == activeObj) activeMeltedChocolate = meltedIngredients[i];
        }

        //final pan group stuff
        finalPanObject = finalPanGroup.transform.FindChild(nameOfActiveChocolate)?.gameObject;
        if (finalPanObject == null) finalPanObject = finalPanGroup.transform.GetChild(0).gameObject;

        for (int i = 0; i < finalPanGroup.transform.childCount; i++) {
            GameObject obj = finalPanGroup.transform.GetChild(i).gameObject;
            obj.SetActive(false);
        }

        activeObj.SetActive(true);
        finalPanObject.SetActive(true);
        finalPanPosition = finalPanObject.transform.position;

        // The group starts 15 units to the right and tweens its x to 0 over one second, while each
        // ingredient starts turned -90 degrees and straightens.
        Vector3 pos = activeObj.transform.position;
        pos.x += 15;
        activeObj.transform.position = pos;
        LeanTween.moveX(activeObj, 0.0f, 1.0f).setEaseOutQuad();

        for (int i = 0; i < activeObj.transform.childCount; i++) {
            GameObject ing = activeObj.transform.GetChild(i).gameObject;

            ing.transform.Rotate(Vector3.back * 90.0f);

            LeanTween.rotateZ(ing, 0.0f, 1.0f).setEaseOutQuad();
        }

        activeChild = activeObj;

        Vector3 finalPanObjectPos = finalPanObject.transform.position;
        // Parks the final pan 5 units below its place; it rises back to finalPanPosition.y when
        // scooping begins. Child 0 supplies the drop collider and child 1 the chocolate that
        // grows.
        finalPanObjectPos.y -= 5;
        finalPanObject.transform.position = finalPanObjectPos;
        finalPanCollider = finalPanObject.transform.GetChild(0).GetComponent<Collider2D>();
        finalPanChocolate = finalPanObject.transform.GetChild(1).gameObject;

        instructionsText.changeText("Drag and drop to\nmix the ingredients!");
    }

    void Update() {
        if (globalScript.mixState == "waitingForItems") {

            // Ingredients leave the group by being reparented to the pan or destroyed, so zero
            // children means all of them are in.
            if (activeChild.transform.childCount <= 0) {

                // This Update does nothing in waitingForPanHeat and idles until mixState reads
                // startMixing.
                globalScript.mixState = "waitingForPanHeat";

                instructionsText.changeText("Power the Stove ON!");
            }

        } else if (globalScript.mixState == "startMixing") {

            // Rotating by -90 minus the current z leaves the spoon at -90 degrees; for example, z
            // 30 gives a turn of -120. It then tweens upright while sliding to x 0.
            Vector3 rot = Vector3.back * 90.0f;
            rot.z -= mixSpoon.transform.rotation.eulerAngles.z;
            mixSpoon.transform.Rotate(rot);

            oldMixSpoonPos = mixSpoon.transform.position;

            LeanTween.rotateZ(mixSpoon, 0.0f, 0.5f).setEaseOutQuad();
            LeanTween.moveX(mixSpoon, 0.0f, 0.5f).setEaseOutQuad();

            globalScript.mixState = "waitingForMix";

            instructionsText.changeText("Mix the Ingredients!");

            //instantiate melted chocolate
            GameObject newObj = Instantiate(emptySprite);
            SpriteRenderer newRenderer = newObj.GetComponent<SpriteRenderer>();
            newRenderer.sprite = activeMeltedChocolate;
            newRenderer.sortingOrder = 15;
            // The melted chocolate starts fully transparent, and stirring raises its alpha.
            newRenderer.color = new Vector4(1, 1, 1, 0);

            newObj.transform.parent = pan.transform;
            newObj.transform.localPosition = new Vector3(0, 0, newObj.transform.position.z);
            newObj.transform.localScale = new Vector3(0.38f, 0.38f, 1);

            activeMeltedObj = newObj;
            activeMeltedRenderer = newRenderer;


        } else if (globalScript.mixState == "waitingForMix") {
            Vector3 mixSpoonPos = mixSpoon.transform.GetChild(0).position;

            // Only frames where the spoon tip has moved and lies inside the melted sprite's bounds
            // count. Each adds 0.01 alpha and turns the sprite 2 degrees, so about 100 such frames
            // finish mixing.
            if (!Equals(mixSpoonPos, oldMixSpoonPos) && activeMeltedRenderer.bounds.Contains(new Vector2(mixSpoonPos.x, mixSpoonPos.y))) {


                if (!audioSFX[0].isPlaying) audioSFX[0].Play();
                Color col = activeMeltedRenderer.color;
                col.a += 0.01f;
                activeMeltedRenderer.color = col;

                //rotate circle
                activeMeltedObj.transform.Rotate(Vector3.forward * 2);

                oldMixSpoonPos = mixSpoonPos;

                if (col.a >= 1.0f) {
                    if (audioSFX[0].isPlaying) audioSFX[0].Stop();

                    //remove from pan and set input focus as none
                    for (int i = pan.transform.childCount - 2; i > 0; i--) {
                        pan.transform.GetChild(i).gameObject.SetActive(false);
                    }
                    touchController.FocusObject = null;

                    DestroyImmediate(mixSpoon);


                    //mix spoon transitions off screen and scoop spoon comes on
                    Vector3 rot = Vector3.back * 90.0f;
                    rot.z -= scoopSpoon.transform.rotation.eulerAngles.z;

                    float rotAmt = 90.0f + 27.0f;

                    scoopSpoon.transform.Rotate(rot);

                    LeanTween.rotateZ(scoopSpoon, rotAmt, 0.5f).setEaseOutQuad();
                    LeanTween.moveX(scoopSpoon, 0.0f, 0.5f).setEaseOutQuad();

                    globalScript.mixState = "waitingForScoop";

                    // Places the instructions 1.35 units below the scoop spoon, centred at x 0.
                    Vector3 newInstructionsPos = scoopSpoon.transform.position;
                    newInstructionsPos.y -= 1.35f;
                    newInstructionsPos.x = 0;
                    instructionsText.changePosition(newInstructionsPos);

                    LeanTween.moveY(finalPanObject, finalPanPosition.y, 0.5f).setEaseOutQuad();
                    finalPanChocolate.transform.localScale = new Vector3(0.01f, 0.01f, 1);

                    instructionsText.changeText("Scoop the Chocolate\nin the Pan!");
                }


            } else {
                if (audioSFX[0].isPlaying) audioSFX[0].Stop();
            }
        } else if (globalScript.mixState == "waitingForScoop") {
            Vector3 scoopSpoonPos = scoopSpoon.transform.GetChild(0).position;

            //scooping chocolate
            if (scoopSpoon.transform.childCount <= 1 && activeMeltedRenderer.bounds.Contains(new Vector2(scoopSpoonPos.x, scoopSpoonPos.y))) {
                GameObject newObj = Instantiate(emptySprite);
                newObj.transform.parent = scoopSpoon.transform;
                SpriteRenderer newRenderer = newObj.GetComponent<SpriteRenderer>();
                newRenderer.sprite = activeMeltedRenderer.GetComponent<SpriteRenderer>().sprite;
                newRenderer.sortingOrder = 20;

                newObj.transform.localScale = new Vector3(0.25f, 0.25f, 1);

                Vector3 spoonPos = scoopSpoon.transform.GetChild(0).position;
                newObj.transform.position = spoonPos;

                Vector3 scale = activeMeltedObj.transform.localScale;
                scale.x -= 0.05f;
                scale.y -= 0.05f;
                activeMeltedObj.transform.localScale = scale;
            }


            //dropping scooped chocolate in pan
            else if (scoopSpoon.transform.childCount == 2 && finalPanCollider.bounds.Contains(new Vector2(scoopSpoonPos.x, scoopSpoonPos.y))) {
                DestroyImmediate(scoopSpoon.transform.GetChild(1).gameObject);

                Vector3 scale = finalPanChocolate.transform.localScale;
                scale.x += 0.25f;
                scale.y += 0.25f;
                finalPanChocolate.transform.localScale = scale;

                audioSFX[1].Play();

                if (scale.x >= 1) {
                    touchController.FocusObject = null;
                    DestroyImmediate(scoopSpoon);

                    globalScript.mixState = "done";

                    instructionsText.changeText("Well Done!");

                    countToNextScene = 0.0f;
                }

            }



        } else if (globalScript.mixState == "done") {
            // Waits just over two seconds after finishing before leaving the scene.
            countToNextScene += Time.deltaTime;

            if (countToNextScene > 2.0f) {
                SceneManager.LoadScene("chocolateFridgeScene");
            }
        }
    }
}
