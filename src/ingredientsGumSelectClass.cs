/*
 * Runs the gum-making scene through globalScript.mixState: the chosen ingredient group slides in,
 * and once all its children are gone the stove prompt appears. On "startMixing" the mix spoon
 * swings in and a transparent melted sprite is placed in the pan, and moving the spoon tip over it
 * fades it in. The scoop spoon then carries blobs into the empty slots of the final pan, and two
 * seconds after the sixth blob the scene loads "gumFridgeScene".
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ingredientsGumSelectClass : MonoBehaviour {
	public instructionsTextClass instructionsText;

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

	int gumCount;

	AudioSource[] audioSFX;

	void Start() {
		globalScript.showFullScreenAd();

		audioSFX = GetComponents<AudioSource>();

		gumCount = 0;
		globalScript.mixState = "waitingForItems";

		// A null choice falls back to the child named "EggNog", and a name with no matching child
		// falls back to child 0.
		nameOfActiveChocolate = globalScript.objectChosen;
		if (nameOfActiveChocolate == null)
			nameOfActiveChocolate = "EggNog";

		Transform activeChocolateTransform = transform.FindChild(nameOfActiveChocolate);
		GameObject activeChocolateObject = activeChocolateTransform != null ? activeChocolateTransform.gameObject : null;
		if (activeChocolateObject == null) {
			activeChocolateObject = transform.GetChild(0).gameObject;
		}

		for (int i=0; i<transform.childCount; i++) {
			GameObject tempChild = transform.GetChild(i).gameObject;

			tempChild.SetActive(false);

			if (tempChild == activeChocolateObject) {
				// meltedIngredients is indexed by child position, so its order must match the
				// order of the children under this object.
				activeMeltedChocolate = meltedIngredients[i];
			}
		}

		finalPanObject = finalPanGroup.transform.GetChild(0).gameObject;

		activeChocolateObject.SetActive(true);

		finalPanPosition = finalPanObject.transform.position;
		Vector3 currentChocPos = activeChocolateObject.transform.position;
		// Starting 15 units to the right lets the tween slide the group to x 0 over one second,
		// while each piece untwists from 90 degrees.
		currentChocPos.x += 15f;
		activeChocolateObject.transform.position = currentChocPos;

		LeanTween.moveX(activeChocolateObject, 0f, 1f).setEase(LeanTweenType.easeOutQuad);

		for (int i=0; i<activeChocolateObject.transform.childCount; i++) {
			GameObject choc = activeChocolateObject.transform.GetChild(i).gameObject;

			choc.transform.Rotate(Vector3.back*90);
			LeanTween.rotateZ(choc, 0f, 1f).setEase(LeanTweenType.easeOutQuad);
		}

		activeChild = activeChocolateObject;

		Vector3 finalPanPos = finalPanObject.transform.position;
		// The final pan stays 5 units down until mixing ends, when it is tweened back to the y
		// saved in finalPanPosition.
		finalPanPos.y -= 5;
		finalPanObject.transform.position = finalPanPos;

		finalPanCollider = finalPanObject.transform.GetChild(0).GetComponent<Collider2D>();
		finalPanChocolate = finalPanObject.transform.GetChild(1).gameObject;

		instructionsText.changeText("Drag and drop to\nmix the ingredients!");
	}

	void Update () {
		if (globalScript.mixState == "waitingForItems") {
			if (activeChild.transform.childCount <= 0) {
				// Update has no branch for "waitingForPanHeat", so nothing here advances until
				// mixState becomes "startMixing".
				globalScript.mixState = "waitingForPanHeat";

				instructionsText.changeText("Power the Stove ON!");
			}
		}
		else if (globalScript.mixState == "startMixing") {
			// rot.z is -90 minus the current z, so the relative Rotate leaves the spoon at -90
			// degrees before it tweens to 0; this branch runs for a single frame because the state
			// changes below.
			Vector3 rot = Vector3.back*90;
			rot.z -= mixSpoon.transform.rotation.eulerAngles.z;
			mixSpoon.transform.Rotate(rot);

			oldMixSpoonPos = mixSpoon.transform.position;

			LeanTween.rotateZ(mixSpoon, 0f, 0.5f).setEase(LeanTweenType.easeOutQuad);
			LeanTween.moveX(mixSpoon, 0f, 0.5f).setEase(LeanTweenType.easeOutQuad);

			globalScript.mixState = "waitingForMix";
			instructionsText.changeText("Mix the Ingredients!");

			GameObject emptyObj = Instantiate(emptySprite);
			SpriteRenderer sprRend = emptyObj.GetComponent<SpriteRenderer>();
			sprRend.sprite = activeMeltedChocolate;
			sprRend.sortingOrder = 15;
			sprRend.color = new Vector4(1f, 1f, 1f, 0f);

			emptyObj.transform.parent = pan.transform;
			emptyObj.transform.localPosition = new Vector3(0f, 0f, emptyObj.transform.position.z);
			
			emptyObj.transform.localScale = new Vector3(1, 1, 1);
			
			activeMeltedObj = emptyObj;
			activeMeltedRenderer = sprRend;
		}
		else if (globalScript.mixState == "waitingForMix") {
			Vector3 mixSpoonPos = mixSpoon.transform.GetChild(0).position;

			// Only frames where the spoon tip has moved and lies inside the melted sprite count;
			// each adds 0.01 alpha and 2 degrees of spin, so 100 such frames finish the mixing.
			if (!Vector3.Equals(mixSpoonPos, oldMixSpoonPos)
			    && activeMeltedRenderer.bounds.Contains(new Vector2(mixSpoonPos.x, mixSpoonPos.y))) {
				if (!audioSFX[0].isPlaying) {
					audioSFX[0].Play();
				}

				Color c = activeMeltedRenderer.color;
				c.a += 0.01f;

				activeMeltedRenderer.color = c;
				activeMeltedObj.transform.Rotate(Vector3.forward * 2f);

				oldMixSpoonPos = mixSpoonPos;

				if (c.a >= 1f) {
					if (audioSFX[0].isPlaying) {
						audioSFX[0].Stop();
					}

					// Hides pan children from index childCount-2 down to 1, keeping child 0 and
					// the last child, which is the melted sprite parented during "startMixing".
					for (int i=pan.transform.childCount-2; i>0; i--) {
						pan.transform.GetChild(i).gameObject.SetActive(false);
					}

					touchController.FocusObject = null;
					DestroyImmediate(mixSpoon);

					Vector3 rot = Vector3.back*90;
					rot.z -= scoopSpoon.transform.rotation.eulerAngles.z;

					float rotAngle = 117f;

					scoopSpoon.transform.Rotate(rot);

					LeanTween.rotateZ(scoopSpoon, rotAngle, 0.5f).setEase(LeanTweenType.easeOutQuad);
					LeanTween.moveX(scoopSpoon, 0f, 0.5f).setEase(LeanTweenType.easeOutQuad);

					globalScript.mixState = "waitingForScoop";

					Vector3 instructionsPos = scoopSpoon.transform.position;
					instructionsPos.y -= 1.35f;
					instructionsPos.x = 0f;

					instructionsText.changePosition(instructionsPos);
					LeanTween.moveY(finalPanObject, finalPanPosition.y, 0.5f).setEase(LeanTweenType.easeOutQuad);

					instructionsText.changeText("Scoop the gum\nin the Pan!");
				}
			}
			else {
				if (audioSFX[0].isPlaying) {
					audioSFX[0].Stop();
				}
			}
		}
		else if (globalScript.mixState == "waitingForScoop") {
			Vector3 scoopSpoonPos = scoopSpoon.transform.GetChild(0).position;

			// Holding only its tip child, the spoon is empty; dipping it adds a half-scale blob as
			// child 1 and shrinks the melted sprite by 0.05, so six scoops take it from 1 to 0.7.
			if (scoopSpoon.transform.childCount <= 1
			    && activeMeltedRenderer.bounds.Contains(new Vector2(scoopSpoonPos.x, scoopSpoonPos.y))) {
				GameObject emptyObj = Instantiate(emptySprite);
				emptyObj.transform.parent = scoopSpoon.transform;

				SpriteRenderer sprRend = emptyObj.GetComponent<SpriteRenderer>();
				sprRend.sprite = activeMeltedRenderer.GetComponent<SpriteRenderer>().sprite;
				sprRend.sortingOrder = 20;
				emptyObj.transform.localScale = new Vector3 (0.5f, 0.5f, 1f);

				Vector3 pos = scoopSpoon.transform.GetChild(0).position;
				emptyObj.transform.position = pos;

				Vector3 vec = activeMeltedObj.transform.localScale;
				vec.x -= 0.05f; vec.y -= 0.05f;
				activeMeltedObj.transform.localScale = vec;
			}
			else if (scoopSpoon.transform.childCount == 2) {
				for (int i=0; i<finalPanObject.transform.childCount; i++) {
					Transform finalPanChild = finalPanObject.transform.GetChild(i);

					// Every child of the final pan must carry a BoxCollider2D; a slot accepts a
					// blob only when it has no children, and moving the blob there leaves the
					// spoon empty for the next scoop.
					BoxCollider2D finalPanChildCollider = finalPanChild.GetComponent<BoxCollider2D>();
					
					if (finalPanChildCollider.bounds.Contains(new Vector2(scoopSpoonPos.x, scoopSpoonPos.y))
					    && finalPanChild.childCount <= 0) {
						audioSFX[1].Play();

						Transform scoopTransform = scoopSpoon.transform.GetChild(1);

						scoopTransform.parent = finalPanChild;
						
						LeanTween.move(scoopTransform.gameObject, new Vector2(finalPanChild.position.x, finalPanChild.position.y), 0.5f);
						gumCount++;

						break;
					}
				}

				// This check runs only in frames where the spoon held a blob, so the sixth
				// delivery ends the stage in that same frame.
				if (gumCount >= 6) {
					touchController.FocusObject = null;
					DestroyImmediate(scoopSpoon);

					globalScript.mixState = "done";
					instructionsText.changeText("Well Done!");

					countToNextScene = 0f;
				}
			}
		}
		else if (globalScript.mixState == "done") {
			countToNextScene += Time.deltaTime;
			if (countToNextScene > 2f) {
				SceneManager.LoadScene("gumFridgeScene");
			}
		}
	}
}
