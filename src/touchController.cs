using UnityEngine;

/// <summary>
/// Sits on the main camera and hands the pointer to the touchables. A press goes to the front
/// collider under it; its ITouchable takes the focus (when MustFocus) before TouchBegan runs, since
/// TouchBegan may clear it. While held and moved, the focused object gets TouchMoved with whether its
/// collider holds the point; on release, TouchEnded.
/// </summary>
public class touchController : MonoBehaviour {
	public static ITouchable FocusObject;

	Vector3 lastPosition;

	void Update() {
		Vector3 touchPosition = Input.mousePosition;
		Vector3 worldPosition = Camera.main.ScreenToWorldPoint(touchPosition);

		if (Input.GetMouseButtonDown(0)) {
			Collider2D touched = Physics2D.OverlapPoint(worldPosition);
			ITouchable touchable = touched != null ? touched.GetComponent<ITouchable>() : null;

			if (touchable != null) {
				if (touchable.MustFocus)
					FocusObject = touchable;

				touchable.TouchBegan(touchPosition);
			}
		}
		else {
			// A focused object that has been destroyed gets nothing.
			MonoBehaviour focused = FocusObject as MonoBehaviour;

			if (focused != null) {
				if (Input.GetMouseButton(0) && !Vector3.Equals(touchPosition, lastPosition)) {
					Bounds bounds = focused.GetComponent<Collider2D>().bounds;
					FocusObject.TouchMoved(touchPosition, bounds.Contains(new Vector2(worldPosition.x, worldPosition.y)));
				}
				else if (Input.GetMouseButtonUp(0)) {
					FocusObject.TouchEnded(touchPosition);
				}
			}
		}

		lastPosition = touchPosition;
	}
}
