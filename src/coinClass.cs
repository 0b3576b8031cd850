/*
 * Runs the vending cycle as a string state machine: a tap, accepted only in "none", launches a
 * coin that flies to the lever and shrinks away, the lever turns, and a gumball is spawned,
 * dropped and rolled to x 0. Each stage writes globalScript.currentGumball and gumballState, which
 * the chew and blow buttons read, and reaching "chewable" turns on chewButton. When gumballState
 * later reads "done", the cycle returns to "none" and a full-screen ad is shown once per instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class coinClass : MonoBehaviour, ITouchable {
	bool mustFocus = true;
	float scale = 0.8f;

	Vector3 finalScale = new Vector3(0, 0, 0);

	public GameObject coin;
	public GameObject machineSelect;

	GameObject machine;
	GameObject lever;
	GameObject currentCoin;
	public GameObject gumball;
	public GameObject chewButton;

	int counter;

	string state;

	Vector3 gumBaseScale;

	AudioSource[] thisAudios;

	bool shownAd;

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
	/// Any touch outside state "none" drops focus and is ignored, so a new coin cannot start a
	/// cycle midway.
	/// </summary>
	public bool TouchBegan(Vector2 touchPosition) {
		if (state != "none") {
			touchController.FocusObject = null;
			return false;
		}

		baseScale = transform.localScale;
		transform.localScale = new Vector3(baseScale.x*scale, baseScale.y*scale, baseScale.z);
		GetComponent<Renderer>().material.color = new Color(.7f, .7f, .7f);

		thisAudios[0].Play();

		return false;
	}
	
	public bool TouchMoved(Vector2 touchPosition, bool isInBounds) {
		if (state != "none") {
			touchController.FocusObject = null;
			return false;
		}

		if (!isInBounds) {
			transform.localScale = baseScale;
			GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
			touchController.FocusObject = null;
		}
		
		return false;
	}
	
	public bool TouchEnded(Vector2 touchPosition) {
		if (state != "none") {
			touchController.FocusObject = null;
			return false;
		}

		transform.localScale = baseScale;
		GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
		touchController.FocusObject = null;

		// A repeated tap before the coin arrives replaces the coin in flight rather than adding a
		// second one.
		if (currentCoin != null)
			DestroyImmediate(currentCoin);

		GameObject newCoin = Instantiate(coin);

		newCoin.transform.position = transform.position;

		currentCoin = newCoin;
		
		return false;
	}
	
	//=================================================================
	
	void Start() {
		thisAudios = GetComponents<AudioSource>();
		counter = 0;
		state = "none";

		// The machine is the first active child of machineSelect, and its child at index 3 is
		// taken as the lever, so at least one child must be active.
		for (int i=0; i<machineSelect.transform.childCount; i++) {
			if (machineSelect.transform.GetChild(i).gameObject.activeSelf) {
				machine = machineSelect.transform.GetChild(i).gameObject;
				break;
			}
		}

		lever = machine.transform.GetChild(3).gameObject;
		print(lever);
	}
	
	void Update() {
		if (state == "lever") {
			counter++;
			
			// counter was reset to 0 when the coin finished, so the lever turns on frames 1 to 42
			// at 250 degrees per second and the gumball spawns on frame 43.
			if (counter < 43) {
				lever.transform.Rotate(Vector3.forward * (250*Time.deltaTime));
			}
			else {
				thisAudios[2].Play();

				state = "dropGumball";
				
				GameObject newGumball = Instantiate(gumball);
				Vector3 pos = lever.transform.position;
				pos.y -= 0.5f;
				newGumball.transform.position = pos;

				// Read right after Instantiate, before gumballClass.Start shrinks the gumball to
				// 0.01, so this is the prefab's full scale that the drop grows back toward.
				gumBaseScale = newGumball.transform.localScale;

				globalScript.currentGumball = newGumball;
				globalScript.gumballState = "dropping";
			}
		}
		else if (state == "dropGumball") {
			GameObject newGumball = globalScript.currentGumball;

			Vector3 finalPos = lever.transform.position;
			finalPos.y -= 2f;

			float speed = 5f*Time.deltaTime;

			// Exact equality is reachable because MoveTowards lands on the target once the
			// remaining distance fits in one step; the stage switches on position alone, while
			// scale moves at twice that step.
			if (!Vector3.Equals(newGumball.transform.position, finalPos)) {
				newGumball.transform.localScale = Vector3.MoveTowards(newGumball.transform.localScale, gumBaseScale, speed*2);
				newGumball.transform.position = Vector3.MoveTowards(newGumball.transform.position, finalPos, speed);
			}
			else {
				state = "rollGumball";

				globalScript.gumballState = "rolling";
			}
		}
		else if (state == "rollGumball") {
			GameObject newGumball = globalScript.currentGumball;

			Vector3 finalPos = lever.transform.position;
			finalPos.y = newGumball.transform.position.y;
			finalPos.x = 0f;

			float speed = 3f*Time.deltaTime;

			if (!Vector3.Equals(newGumball.transform.position, finalPos)) {
				newGumball.transform.position = Vector3.MoveTowards(newGumball.transform.position, finalPos, speed);
			}
			else {
				state = "chewable";
				globalScript.gumballState = "canChew";

				chewButton.SetActive(true);
			}
		}
		else if (state == "chewable" && globalScript.gumballState == "done") {
			state = "none";

			thisAudios[3].Play();

			if (!shownAd) {
				shownAd = true;
				globalScript.showFullScreenAd();
			}
		}

		// The coin moves first and then shrinks to zero; the lever stage begins only when both
		// match exactly.
		if (currentCoin != null) {
			Vector3 finalPos = lever.transform.position;


			if (!Vector3.Equals(currentCoin.transform.position, finalPos)) {
				float speed = 10f*Time.deltaTime;
				currentCoin.transform.position = Vector3.MoveTowards(currentCoin.transform.position, finalPos, speed);
			}
			else if (!Vector3.Equals(currentCoin.transform.localScale, finalScale)) {
				float speed = 10f*Time.deltaTime;
				currentCoin.transform.localScale = Vector3.MoveTowards(currentCoin.transform.localScale, finalScale, speed);
			}
			else {
				thisAudios[1].Play();

				counter = 0;
				state = "lever";
				DestroyImmediate(currentCoin);
				currentCoin = null;
			}
		}
	}
}
