/*
 * Runs the blow step: a press gives shrink-and-gray feedback, and after release Update grows
 * globalScript.currentGumball each frame until its x scale passes 1, then destroys it, clears the
 * reference, sets globalScript.gumballState to "done" and hides this button. While blowing, all
 * touch handlers return at once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Press-to-blow button. Once released, it grows the current gumball every frame and ignores
/// touches until it pops.
/// </summary>
public class blowButtonClass : MonoBehaviour, ITouchable {
	bool mustFocus = true;
	bool blowGum;
	float scale = 0.8f;

	int counter;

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
		if (blowGum)
			return false;

		baseScale = transform.localScale;
		transform.localScale = new Vector3(baseScale.x*scale, baseScale.y*scale, baseScale.z);
		GetComponent<Renderer>().material.color = new Color(.7f, .7f, .7f);

		thisAudios[0].Play();

		return false;
	}
	
	public bool TouchMoved(Vector2 touchPosition, bool isInBounds) {
		if (blowGum)
			return false;


		if (!isInBounds) {
			transform.localScale = baseScale;
			GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
			touchController.FocusObject = null;
		}

		
		return false;
	}
	
	public bool TouchEnded(Vector2 touchPosition) {
		if (blowGum)
			return false;


		thisAudios[1].Play();

		transform.localScale = baseScale;
		GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
		touchController.FocusObject = null;

		blowGum = true;
		counter = 0;

		return false;
	}

	//=================================================================

	void Start() {
		// Index 0 is the press sound and index 1 plays from release until the pop, so two
		// AudioSource components are needed.
		thisAudios = GetComponents<AudioSource>();
	}
	
	void Update() {
		if (blowGum) {
			GameObject gumball = globalScript.currentGumball;

			if (gumball != null) {
				Vector3 ballScale = gumball.transform.localScale;
				ballScale.x += 0.02f;
				ballScale.y += 0.02f;
				
				gumball.transform.localScale = ballScale;
				
				// Growth starts at the zero scale left by chewButtonClass and adds 0.02 per frame,
				// so the pop comes after about 50 frames.
				if (ballScale.x > 1f) {
					thisAudios[1].Stop();
					blowGum = false;
					gameObject.SetActive(false);
					DestroyImmediate(gumball);

					globalScript.currentGumball = null;
					// coinClass, in its "chewable" state, waits for this value before starting a
					// new cycle.
					globalScript.gumballState = "done";
				}
			}
		}
	}
}
