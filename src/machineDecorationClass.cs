using UnityEngine;
using UnityEngine.UI;

public class machineDecorationClass : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		// Shows the chosen machine variant by hiding child 0 and enabling the named child; if no
		// child matches, the default child 0 stays visible.
		Transform child = transform.FindChild(globalScript.gumMachineChosen);
		if (child == transform)
			child = transform.GetChild(0);

		if (child != null) {
			transform.GetChild(0).gameObject.SetActive(false);
			child.gameObject.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
