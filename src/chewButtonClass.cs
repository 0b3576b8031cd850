/*
 * Chews the gumball down: after release, every 20th frame halves the x and y scale of
 * globalScript.currentGumball until x is 0.05 or less. It then zeroes the scale, sets gumballState
 * to "canBlow", swaps the gumball's sprite through changeToBlow, hides itself and activates
 * blowButton, which grows the same object back.
 */
using UnityEngine;
using UnityEngine.UI;

public class chewButtonClass : MonoBehaviour, ITouchable {
	bool mustFocus = true;
	bool eatGum;
	float scale = 0.8f;
	
	int counter;

	public GameObject blowButton;

	AudioSource[] thisAudios;

	Vector3 baseScale;

	//=================================================================
	//Interface Related

	public bool MustFocus {
		get {
			return mustFocus;
		}
		set {
		}
	}
	
	public bool TouchBegan(Vector2 touchPosition) {
		if (eatGum)
			return false;

		baseScale = transform.localScale;
		transform.localScale = new Vector3(baseScale.x*scale, baseScale.y*scale, baseScale.z);
		GetComponent<Renderer>().material.color = new Color(.7f, .7f, .7f);

		thisAudios[0].Play();

		return false;
	}
	
	public bool TouchMoved(Vector2 touchPosition, bool isInBounds) {
		if (eatGum)
			return false;


		if (!isInBounds) {
			transform.localScale = baseScale;
			GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
			touchController.FocusObject = null;
		}


		return false;
	}
	
	public bool TouchEnded(Vector2 touchPosition) {
		if (eatGum)
			return false;


		thisAudios[1].Play();

		transform.localScale = baseScale;
		GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
		touchController.FocusObject = null;

		eatGum = true;
		counter = 0;

		return false;
	}

	//=================================================================

	void Start() {
		// Index 0 is the press sound and index 1 plays from release until chewing ends, so two
		// AudioSource components are needed.
		thisAudios = GetComponents<AudioSource>();
	}
	
	void Update() {
		if (eatGum) {
			GameObject gumball = globalScript.currentGumball;

			if (gumball != null) {
				counter++;
				
				// A gumball at x scale 1 passes 0.5, 0.25, 0.125, 0.0625 and 0.03125, so chewing
				// ends after five halvings, which is 100 frames.
				if (counter%20 == 0) {
					Vector3 ballScale = gumball.transform.localScale;
					ballScale.x *= 0.5f;
					ballScale.y *= 0.5f;
					
					gumball.transform.localScale = ballScale;
					
					if (ballScale.x <= 0.05) {
						thisAudios[1].Stop();
						
						eatGum = false;
						counter = 0;
						
						// Zeroing the scale gives the blow button a fixed start point for its
						// 0.02-per-frame growth.
						ballScale.x = 0;
						ballScale.y = 0;
						gumball.transform.localScale = ballScale;
						
						globalScript.gumballState = "canBlow";
						gumball.GetComponent<gumballClass>().changeToBlow();
						gameObject.SetActive(false);
						blowButton.SetActive(true);
					}
				}
			}
		}
	}
}
