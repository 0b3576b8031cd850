/*
 * Purchase button for the unlock-all product: it wobbles while idle, gives press feedback, and on
 * release asks the iAPSystem on the main camera to buy globalScript.unlockAlliAP. It hides itself
 * once the PlayerPrefs key "isAllUnlocked" holds 1, checked in Start and again every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class buyIapButtonClass : MonoBehaviour, ITouchable {
	bool mustFocus = true;
	bool isFocus;
	float scale = 0.8f;
	
	Vector3 baseScale;
	float baseTime;

	iAPSystem iap;

	public bool MustFocus {
		get {
			return mustFocus;
		}
		set {
		}
	}

	void Start() {
		isFocus = false;
		baseTime = 0f;
		
		// Captured once here, so a press shrinks from the resting scale rather than from the
		// current wobble.
		baseScale = transform.localScale;

		if (PlayerPrefs.GetInt("isAllUnlocked") == 1)
			gameObject.SetActive(false);

		iap = Camera.main.GetComponent<iAPSystem>();
	}

	void Update() {
		if (!isFocus) {
			// The phase grows 0.05 per frame, so one full cycle of 2π lasts about 126 frames, with
			// scale swinging by ±0.05 and rotation by ±10 degrees.
			baseTime += 0.05f;
			transform.localScale = new Vector3(baseScale.x+Mathf.Sin(baseTime)*0.05f, baseScale.y+Mathf.Sin(baseTime)*0.05f, baseScale.z);
			transform.localRotation = Quaternion.Euler(0, 0, Mathf.Sin(baseTime)*10f);
		}

		if (PlayerPrefs.GetInt("isAllUnlocked") == 1)
			gameObject.SetActive(false);
	}

	public bool TouchBegan(Vector2 touchPosition) {
		isFocus = true;
		
		transform.localScale = new Vector3(baseScale.x*scale, baseScale.y*scale, baseScale.z);
		GetComponent<Renderer>().material.color = new Color(.7f, .7f, .7f);
		
		GetComponent<AudioSource>().Play();
		
		return false;
	}
	
	public bool TouchMoved(Vector2 touchPosition, bool isInBounds) {
		if (!isInBounds) {
			isFocus = false;

			transform.localScale = baseScale;
			GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
			touchController.FocusObject = null;
		}

		return false;
	}
	
	public bool TouchEnded(Vector2 touchPosition) {
		isFocus = false;
		
		transform.localScale = baseScale;
		GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
		touchController.FocusObject = null;

		iap.BuyProductID(globalScript.unlockAlliAP);

		return false;
	}
}
