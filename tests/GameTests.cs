/*
 * Drives the game through a Host that takes text commands ("scene", "tap", "drag", "wait") and
 * returns a status string. Each test checks that string along with transforms, components and
 * static counters such as AdNetwork.interstitialsShown. The constructor clears the static state
 * the game shares across scenes. Play feeds commands in order and keeps only the last reply. Some
 * tests also set pointer input and step Engine directly.
 */
using UnityEngine;
using Xunit;

// The game as the example host joins it: scenes loaded and played with its commands.
public class GameTests {
	/// <summary>
	/// xUnit builds a new instance for every test, so this reset runs before each one. Without it,
	/// a paid store answer, a chosen machine or a scroll target set by an earlier test would carry
	/// into the next.
	/// </summary>
	public GameTests() {
		Store.answerPaid = false;
		PlayerPrefs.SetInt("isAllUnlocked", 0);
		globalScript.gumMachineChosen = "";
		globalScript.objectChosen = null;
		levelSelectCreationClass.finalScrollPosition = new Vector3();
	}

	/// <summary>
	/// Only the status after the final command is returned, so assertions see the game as the whole
	/// sequence leaves it; with no commands the result is null.
	/// </summary>
	static string Play(Host host, params string[] commands) {
		string status = null;
		foreach (string command in commands) status = host.Run(command);
		return status;
	}

	static GameObject Find(string name) { return GameObject.Find(name); }

	/// <summary>
	/// Split on '|' into three commands. The 150 wait is the length the first test shows is enough
	/// for a round to reach canChew.
	/// </summary>
	const string round = "scene gumballScene|tap coinButton|wait 150";

	[Fact]
	public void CoinStartsARoundThatEndsWithTheChewButton() {
		Assert.Contains("gumballState canChew", Play(new Host(), round.Split('|')));
		GameObject ball = globalScript.currentGumball;
		// A finished round leaves the ball resting at (0, -2.5, 0) at full scale.
		Assert.Equal(new Vector3(0, -2.5f, 0), ball.transform.position);
		Assert.Equal(new Vector3(1, 1, 1), ball.transform.localScale);
		Assert.NotNull(Find("chewButton"));
	}

	[Fact]
	public void CoinTapDuringARoundIsRefused() {
		Host host = new Host();
		// The second coin tap comes 60 into the round. The round still reaches canChew after 90
		// more, the same 150 total as an undisturbed round, so the refused tap neither restarts
		// nor delays it.
		Play(host, "scene gumballScene", "tap coinButton", "wait 60", "tap coinButton");
		Assert.Null(Find("coin(Clone)"));
		Assert.Contains("gumballState canChew", Play(host, "wait 90"));
	}

	[Fact]
	public void ChewHalvesTheGumballToNothingAndHandsOverToBlow() {
		Host host = new Host();
		Play(host, round.Split('|'));
		// Chewing takes longer than 80 but no more than 105 (80 + 25) before the state turns to
		// canBlow, the scale reaches 0 and the sprite becomes a blownGumball one.
		Assert.Contains("gumballState canChew", Play(host, "tap chewButton", "wait 80"));
		Assert.Contains("gumballState canBlow", Play(host, "wait 25"));
		Assert.Equal(0f, globalScript.currentGumball.transform.localScale.x);
		Assert.StartsWith("blownGumball", globalScript.currentGumball.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Null(Find("chewButton"));
		Assert.NotNull(Find("blowButton"));
	}

	[Fact]
	public void BlowGrowsTheGumballUntilItPopsAndShowsOneAd() {
		Host host = new Host();
		Play(host, round.Split('|'));
		Play(host, "tap chewButton", "wait 105");
		// The counter is read just before the blow, so the comparison below credits exactly one
		// interstitial to the pop.
		int ads = AdNetwork.interstitialsShown;
		Assert.Contains("gumballState done", Play(host, "tap blowButton", "wait 60"));
		Assert.Null(globalScript.currentGumball);
		// The coin button's fourth AudioSource (index 3) is the one expected to play when the
		// gumball pops.
		Assert.True(Find("coinButton").GetComponents<AudioSource>()[3].isPlaying);
		Assert.Equal(ads + 1, AdNetwork.interstitialsShown);

		// A second round's blow waits for its own press.
		Play(host, "tap coinButton", "wait 150", "tap chewButton", "wait 105");
		// Sixty more units pass without a blow tap and the state stays canBlow, so the earlier
		// round's blow does not carry over.
		Assert.Contains("gumballState canBlow", Play(host, "wait 60"));
		Assert.Contains("gumballState done", Play(host, "tap blowButton", "wait 60"));
	}

	/// <summary>
	/// Each scoops entry is a space-separated list of x,y drop points. Chocolate takes four drops
	/// at one spot; gum takes six over a 3×2 grid.
	/// </summary>
	[Theory]
	[InlineData("chocolateMixScene", "crispRice", "6,-2 6,-2 6,-2 6,-2", "chocolateFridgeScene")]
	[InlineData("gumMixScene", "gumBase", "5,-1.5 6,-1.5 7,-1.5 5,-2.5 6,-2.5 7,-2.5", "gumFridgeScene")]
	public void KitchenTakesTheIngredientsThroughTheStoveToTheFridge(string scene, string dropped, string scoops, string fridge) {
		Host host = new Host();
		int ads = AdNetwork.interstitialsShown;
		// Entering a kitchen scene shows one interstitial within the first 60.
		Assert.Contains("text \"Drag and drop to mix the ingredients!\"", Play(host, "scene " + scene, "wait 60"));
		Assert.Equal(ads + 1, AdNetwork.interstitialsShown);
		Assert.Contains("mixState waitingForItems", Play(host, "tap stove"));

		// Water tips over to 90 degrees and pours with its liquid sound.
		Play(host, "drag sugar pan", "drag water pan", "wait 80");
		// For a rotation of θ about z, the quaternion's z is sin(θ/2). At 90 degrees that is sin
		// 45° ≈ 0.7071, compared to three decimals.
		Assert.Equal(0.7071f, Find("water").transform.localRotation.z, 3);
		Assert.True(Find("water").GetComponents<AudioSource>()[2].isPlaying);
		// With all four ingredients in the pan and 200 waited, the prompt moves on to the stove.
		Assert.Contains("text \"Power the Stove ON!\"", Play(host, "drag vanilla pan", "drag " + dropped + " pan", "wait 200"));

		Assert.Contains("text \"Mix the Ingredients!\"", Play(host, "tap stove", "wait 40"));
		// The mixing drag zigzags between (-1,-1) and (1,-1) over seven points before the scoop
		// stage opens.
		Assert.Contains("mixState waitingForScoop", Play(host, "drag mixSpoon -1,-1 1,-1 -1,-1 1,-1 -1,-1 1,-1 -1,-1", "wait 40"));
		foreach (string drop in scoops.Split(' '))
			Play(host, "drag scoopSpoon 0,-1 " + drop, "wait 30");
		// Status() reads the current status without running a command.
		Assert.Contains("text \"Well Done!\"", host.Status());
		Assert.Contains("scene " + fridge, Play(host, "wait 100"));
	}

	[Fact]
	public void ChocolateKitchenWithAnUnknownChoiceUsesItsFirstChocolate() {
		// "mint" is not a chocolate this scene knows, yet the scene still builds and sugar is
		// present.
		globalScript.objectChosen = "mint";
		Assert.Contains("text \"Drag and drop to mix the ingredients!\"", Play(new Host(), "scene chocolateMixScene", "wait 60"));
		Assert.NotNull(Find("sugar"));
	}

	[Fact]
	public void SpoonUnderAMovedParentSlidesBackToItsPlace() {
		Host host = new Host();
		Play(host, "scene chocolateMixScene");
		GameObject holder = new GameObject("holder");
		GameObject spoon = new GameObject("offsetSpoon");
		spoon.transform.SetParent(holder.transform);
		spoon.AddComponent<SpriteRenderer>();
		spoon.AddComponent<BoxCollider2D>();
		spoon.AddComponent<AudioSource>();
		spoon.AddComponent<spoonClass>();
		// The holder moves after the spoon is parented, so the spoon starts at world (3,1,0).
		// After the drag it must end at world (0,1,0), not at a point offset by the parent.
		holder.transform.position = new Vector3(3, 1, 0);
		Play(host, "drag offsetSpoon 4,3", "wait 40");
		Assert.Equal(new Vector3(0, 1, 0), spoon.transform.position);
	}

	[Fact]
	public void IngredientOutsideThePanSlidesBackAndOneInThePanIgnoresTouches() {
		Host host = new Host();
		Play(host, "scene chocolateMixScene", "wait 60");
		Transform crisp = Find("crispRice").transform;
		Vector3 start = crisp.localPosition;
		Play(host, "drag crispRice 4,3", "wait 20");
		// A drop outside the pan returns the ingredient to its starting local position.
		Assert.Equal(start, crisp.localPosition);

		Play(host, "drag crispRice pan", "wait 20");
		// A drop on the pan reparents the ingredient under it. Later drags leave its world
		// position unchanged.
		Assert.Equal(Find("pan").transform, crisp.parent);
		Vector3 inPan = crisp.position;
		Play(host, "drag crispRice 4,3", "wait 20");
		Assert.Equal(inPan, crisp.position);
	}

	[Fact]
	public void BackButtonShowsAnAdOnlyWhenLeavingADecorateScene() {
		Host host = new Host();
		int ads = AdNetwork.interstitialsShown;
		Assert.Contains("scene machineSelectScene", Play(host, "scene gumballScene", "tap backButton"));
		Assert.Contains("scene menuScene", Play(host, "scene chocolateFridgeScene", "tap backButton"));
		// Leaving the gumball and fridge scenes shows no ad. The two decorate scenes add exactly
		// one each.
		Assert.Equal(ads, AdNetwork.interstitialsShown);
		Play(host, "scene chocolateDecorateScene", "tap backButton", "scene gumDecorateScene", "tap backButton");
		Assert.Equal(ads + 2, AdNetwork.interstitialsShown);
	}

	[Fact]
	public void UnlockAllBobsAndUnlocksOnlyWhenTheStorePays() {
		Host host = new Host();
		// A new Host already holds buyButton, so these tests need no scene command.
		Transform button = Find("buyButton").transform;
		Vector3 scale = button.localScale;
		Assert.Contains("isAllUnlocked 0", Play(host, "tap buyButton"));
		// An unpaid tap leaves the pref at 0 and the button active, but its scale has changed.
		Assert.NotEqual(scale, button.localScale);
		Assert.True(button.gameObject.activeSelf);

		Store.answerPaid = true;
		Assert.Contains("isAllUnlocked 1", Play(host, "tap buyButton"));
		Assert.False(button.gameObject.activeSelf);
	}

	[Fact]
	public void MoreGamesOpensTheStoreAddress() {
		new Host().Run("tap moreGamesButton");
		Assert.Equal(globalScript.moreGamesMarketURL, Application.lastOpenedURL);
	}

	[Fact]
	public void LevelSelectBuildsPagesOfUnlockedLevelsAndScrolls() {
		PlayerPrefs.SetInt("world0level3", 1);
		Host host = new Host();
		Play(host, "scene levelSelectScene", "wait 1");
		// The constructor does not clear this key, so it is reset here once the scene is built.
		PlayerPrefs.SetInt("world0level3", 0);

		Transform group = Find("scrollSelectGroup").transform;
		Transform first = group.GetChild(0), second = group.GetChild(1);
		Assert.Equal(2, group.childCount);
		// Thirty circles split into pages of 20 and 10. Pages are spaced by twice the world x of
		// the screen's right edge.
		Assert.Equal(20, first.childCount);
		Assert.Equal(10, second.childCount);
		Assert.Equal(2 * Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, second.localPosition.x - first.localPosition.x, 3);
		Assert.Equal(-0.6f, first.GetChild(5).localPosition.x, 3);
		Assert.Equal(1.2f, first.GetChild(5).localPosition.y, 3);
		Assert.Equal("1", first.GetChild(0).GetChild(0).GetComponent<TextMesh>().text);
		Assert.Equal("3", first.GetChild(2).GetChild(0).GetComponent<TextMesh>().text);
		// Level 2 is locked, so it shows no number and its Animator is set to isOff. Level 3,
		// unlocked above, shows "3".
		Assert.Equal("", first.GetChild(1).GetChild(0).GetComponent<TextMesh>().text);
		Assert.True(first.GetChild(1).GetComponent<Animator>().GetBool("isOff"));
		Assert.Equal("", second.GetChild(0).GetChild(0).GetComponent<TextMesh>().text);

		GameObject lit = Find("selectionCircle(Clone)");
		// Renaming the found circle makes the next Find return a different clone, which must be
		// off.
		lit.name = "lit";
		Assert.False(lit.GetComponent<Animator>().GetBool("isOff"));
		Assert.True(Find("selectionCircle(Clone)").GetComponent<Animator>().GetBool("isOff"));

		levelSelectCreationClass.finalScrollPosition = new Vector3(-8, 0, 0);
		Play(host, "wait 30");
		// Setting the static target makes the group settle there within 30.
		Assert.Equal(new Vector3(-8, 0, 0), group.localPosition);
	}

	[Fact]
	public void MachineSelectLaysOutTheMachinesAndScrolls() {
		Host host = new Host();
		Play(host, "scene machineSelectScene", "wait 1");
		Transform row = Find("machineSelect").transform;
		Assert.Equal(12f, row.GetChild(2).localPosition.x);

		machineSelectClass.finalScrollPosition = new Vector3(-6, 0, 0);
		Play(host, "wait 30");
		Assert.Equal(new Vector3(-6, 0, 0), row.localPosition);

		// A row under a moved parent stays where it is put.
		GameObject holder = new GameObject("holder");
		GameObject offsetRow = new GameObject("offsetRow");
		offsetRow.transform.SetParent(holder.transform);
		offsetRow.AddComponent<machineSelectClass>();
		// The holder moves after the row is parented. The row's update must not pull it away from
		// world (2,0,0).
		holder.transform.position = new Vector3(2, 0, 0);
		Play(host, "wait 30");
		Assert.Equal(new Vector3(2, 0, 0), offsetRow.transform.position);
	}

	[Fact]
	public void ChosenMachineShowsInsteadOfTheDefault() {
		globalScript.gumMachineChosen = "greenMachine";
		Play(new Host(), "scene gumballScene");
		Assert.Null(Find("redMachine"));
		Assert.NotNull(Find("greenMachine"));
	}

	[Fact]
	public void MenuLogoBobs() {
		Host host = new Host();
		Transform logo = Find("logo").transform;
		float y = logo.position.y;
		Play(host, "wait 20");
		Assert.NotEqual(y, logo.position.y);
		Assert.InRange(logo.position.y, 1.4f, 2.6f);
	}

	[Fact]
	public void BlockerInFrontOfAButtonTakesItsTouch() {
		Host host = new Host();
		Play(host, "scene gumFridgeScene");
		GameObject blocker = new GameObject("blocker");
		// Vector3.back is -z, so the blocker sits one unit nearer the camera than the button. It
		// takes the tap, and the scene stays the fridge.
		blocker.transform.position = Find("backButton").transform.position + Vector3.back;
		blocker.AddComponent<BoxCollider2D>();
		blocker.AddComponent<blockTouchClass>();
		Assert.Contains("scene gumFridgeScene", Play(host, "tap backButton"));
	}

	[Theory]
	[InlineData("gumFridgeScene", "backButton")]
	[InlineData("menuScene", "moreGamesButton")]
	[InlineData("gumballScene", "coinButton")]
	[InlineData("chocolateMixScene", "stove")]
	public void ButtonShrinksAndGreysWhilePressedAndDraggingOffCancels(string scene, string name) {
		Host host = new Host();
		Play(host, "scene " + scene, "wait 1");
		Transform button = Find(name).transform;
		Vector3 scale = button.localScale;
		// The pointer is held down over the button, and one 1/60 frame is stepped without the
		// Host.
		Input.SetPointer(Camera.main.WorldToScreenPoint(button.position), true);
		Engine.Frame(1f / 60f);
		// While pressed, the button sits at 0.8 of its scale with its red channel at 0.7.
		Assert.Equal(scale.x * 0.8f, button.localScale.x, 3);
		Assert.Equal(0.7f, button.GetComponent<Renderer>().material.color.r, 3);

		// Releasing away from the button keeps the scene and restores scale and colour. For the
		// coin button, no coin is spawned.
		Assert.Contains("scene " + scene, Play(host, "drag " + name + " 0,-1"));
		Assert.Equal(scale, button.localScale);
		Assert.Equal(1f, button.GetComponent<Renderer>().material.color.r);
		Assert.Null(Find("coin(Clone)"));
	}
}
