/*
 * Shows instruction text on this TextMesh and on a shadow TextMesh in its first child, and pops
 * the text in from half size with a bounce on every change.
 */
using UnityEngine;

public class instructionsTextClass : MonoBehaviour {

    TextMesh thisTextMesh;
    TextMesh shadowTextMesh;
    Vector3 baseScale;

    /// <summary>
    /// Awake caches the scale and meshes before any Start runs, so Start methods such as
    /// ingredientsSelectClass's can call changeText.
    /// </summary>
    void Awake() {
        baseScale = transform.localScale;
        thisTextMesh = GetComponent<TextMesh>();
        shadowTextMesh = transform.GetChild(0).GetComponent<TextMesh>();
    }

    public void changeText(string text) {
        thisTextMesh.text = text;
        shadowTextMesh.text = text;
        transform.localScale = new Vector3(baseScale.x * 0.5f, baseScale.y * 0.5f, 1);
        LeanTween.scale(gameObject, new Vector2(baseScale.x, baseScale.y), 0.5f).setEaseOutBounce();
    }

    public void changePosition(Vector3 newPos) {
        transform.position = newPos;
    }

}
