using UnityEngine;
using UnityEngine.UI;

public class logoMenuClass : MonoBehaviour {
	Vector3 basePosition;
	float baseTime;

	// Use this for initialization
	void Start () {
		baseTime = 0f;
		basePosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Bobs up and down 0.6 units around the starting position, one cycle about every 157
		// frames.
		baseTime += 0.04f;
		transform.position = new Vector3(basePosition.x, basePosition.y+Mathf.Sin(baseTime)*0.6f, basePosition.z);
	}
}
