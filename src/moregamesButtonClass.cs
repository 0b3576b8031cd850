/*
 * Button that opens globalScript.moreGamesMarketURL on release, shrinking to 80% and graying while
 * pressed. Dragging out of bounds restores it and clears touchController.FocusObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class moregamesButtonClass : MonoBehaviour, ITouchable {
	bool mustFocus = true;

	float scale = 0.8f;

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
	
	/// <summary>
	/// The scale is read on every press, so the restore in TouchMoved or TouchEnded returns the
	/// button to its size before that press.
	/// </summary>
	public bool TouchBegan(Vector2 touchPosition) {
		GetComponent<AudioSource>().Play();
		
		baseScale = transform.localScale;
		transform.localScale = new Vector3(baseScale.x*scale, baseScale.y*scale, baseScale.z);
		GetComponent<Renderer>().material.color = new Color(.7f, .7f, .7f);
		
		return false;
	}
	
	public bool TouchMoved(Vector2 touchPosition, bool isInBounds) {
		if (!isInBounds) {
			transform.localScale = baseScale;
			GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
			touchController.FocusObject = null;
		}
		
		return false;
	}
	
	public bool TouchEnded(Vector2 touchPosition) {
		transform.localScale = baseScale;
		GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
		touchController.FocusObject = null;

		Application.OpenURL(globalScript.moreGamesMarketURL);

		return false;
	}
	
	//=================================================================
}
