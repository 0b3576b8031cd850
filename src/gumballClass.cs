/*
 * Picks a random sprite index on Start and starts the gumball at 0.01 scale; changeToBlow reuses
 * that index, so blowedGumballData needs at least as many entries as gumballData.
 */
using UnityEngine;
using UnityEngine.UI;

public class gumballClass : MonoBehaviour {
	public Sprite[] gumballData;
	public Sprite[] blowedGumballData;

	SpriteRenderer thisRender;

	int gumChosen;

	Vector3 baseScale;

	void Start() {
		gumChosen = Random.Range(0, gumballData.Length);
		thisRender = GetComponent<SpriteRenderer>();

		thisRender.sprite = gumballData[gumChosen];

		baseScale = transform.localScale;
		transform.localScale = new Vector3(0.01f, 0.01f, baseScale.z);
	}

	public void changeToBlow() {
		thisRender.sprite = blowedGumballData[gumChosen];
	}
}
