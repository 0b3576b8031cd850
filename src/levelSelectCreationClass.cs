/*
 * Builds paged grids of level buttons at Start, with one page and one selection circle per 20
 * levels. Each frame after that, it glides scrollSelectGroup toward the static finalScrollPosition
 * unless childIsFocused is set, and lights only the circle for activePage. The static fields are
 * shared by every instance.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class levelSelectCreationClass : MonoBehaviour 
{
	public GameObject levelsPage;
	public GameObject levelButton;
	public GameObject selectionCircle;
	public GameObject scrollSelectGroup;
	public GameObject titleText;

	int numberOfRows = 5;
	int numberOfColumns = 4;
	int worldID;

	float distX = 1.2f;
	float distY = 1.2f;

	float distCircleX = 0.7f;

	public int numberOfLevels;
	int currentLevels;
	int currentPage;

	List<GameObject> pages = new List<GameObject>();
	List<GameObject> circles = new List<GameObject>();

	float speedOfCentering = 20f;
	
	public static int activePage;
	public static bool childIsFocused;

	public static Vector3 finalScrollPosition;
	
	void Start () {
		activePage = 0;

		currentLevels = 0;
		currentPage = 0;

		int levelsPerPage = numberOfRows * numberOfColumns;
		// Rounds up, so 21 levels at 20 per page gives 2 pages. numberOfLevels is set by the scene.
		int numberOfPages = (int)Mathf.Ceil((float)numberOfLevels/levelsPerPage);

		float finalDistCircle = numberOfPages*distCircleX;


		for (int i=1; i<=numberOfPages; i++) {
			createPage();
			currentPage++;

			// Circles are centered on 0: with two pages finalDistCircle is 1.4, which gives x
			// positions of -0.35 and 0.35.
			float circlePos = -finalDistCircle*0.5f + (i-0.5f)*distCircleX;

			GameObject newSelectCircle = Instantiate(selectionCircle);
			Vector3 newSelectCirclePosition = newSelectCircle.transform.localPosition;

			newSelectCirclePosition.x = circlePos;

			newSelectCircle.transform.localPosition = newSelectCirclePosition;

			circles.Add(newSelectCircle);
		}
	}

	void Update() {
		if (!childIsFocused) {
			float speed = speedOfCentering*Time.deltaTime;
			scrollSelectGroup.transform.localPosition = Vector3.MoveTowards(scrollSelectGroup.transform.localPosition, finalScrollPosition, speed);
		}


		for (int i=0; i<pages.Count; i++) {
			// activePage must be less than the page count, or indexing pages throws.
			if (pages[activePage] == pages[i]) {
				circles[i].GetComponent<Animator>().SetBool("isOff", false);
			}
			else {
				circles[i].GetComponent<Animator>().SetBool("isOff", true);
			}
		}
	}

	void createPage() {
		currentPage++;

		float finalDistX = numberOfColumns*distX;
		float finalDistY = numberOfRows*distY;

		GameObject newPage = Instantiate(levelsPage);
		newPage.transform.parent = scrollSelectGroup.transform;
		pages.Add(newPage);

		// The 4-by-5 grid is centered on the page: x runs from -1.8 to 1.8 and y from 2.4 down to
		// -2.4, in steps of 1.2.
		for (int i=1; i<=numberOfRows; i++) {
			for (int j=1; j<=numberOfColumns; j++) {
				GameObject levelObject = Instantiate(levelButton);
				levelObject.transform.SetParent(newPage.transform);

				Vector3 pos = levelObject.transform.localPosition;
				pos.x = -finalDistX*0.5f + (j-0.5f)*distX;
				pos.y = finalDistY*0.5f - (i-0.5f)*distY;
				levelObject.transform.localPosition = pos;

				// PlayerPrefs returns 0 for a missing key, so a level stays locked unless saved as
				// 1; level 1 is always unlocked.
				int levelIsUnlocked = PlayerPrefs.GetInt("world" + worldID + "level" + (currentLevels+1));
				
				if (currentLevels+1 == 1)
					levelIsUnlocked = 1;

				if (levelIsUnlocked == 1) {
					Transform levelText 
						= levelObject.transform.GetChild(0);
					if (levelText != null) {
						TextMesh stext = levelText.GetComponent<TextMesh>();
						if (stext != null) {
							stext.text = (currentLevels+1).ToString();
						}
					}
				}
				else {
					Animator animator = levelObject.transform.GetComponent<Animator>();
					animator.SetBool("isOff", true);
				}
				
				currentLevels++;
				
				// Building stops once numberOfLevels buttons exist, so the last page can be partly
				// filled, and the outer break ends the row loop as well.
				if (currentLevels >= numberOfLevels)
					break;

			}
			
			if (currentLevels >= numberOfLevels)
				break;
			
				
		}

		Vector3 tempNewPagePosition = newPage.transform.localPosition;
		Vector3 maxScreenPosition = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

		// Pages are spaced by the world x of the screen's right edge. currentPage is raised both
		// here and in Start's loop, so the first page lands at x 0 and the second at twice that x.
		tempNewPagePosition.x = maxScreenPosition.x*(currentPage-1);
		tempNewPagePosition.y = 0f;

		newPage.transform.localPosition = tempNewPagePosition;
	}
}
