/*
 * Drives the game's scenes through the example's command player and checks the prefs, labels,
 * objects and positions that result. Each test builds a fresh scene with Load, which also runs the
 * first frame, then plays swipes, clicks and waits. Helpers find stones, bottles and clones, and
 * wait for spawned objects in half-second steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in holds one scene and one clock.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/jobs.md, played on the example's scenes as a user would, then the rules they rest on.
public class JobTests
{
	/// <summary>
	/// Set by each Load; the helpers below read its bottle row.
	/// </summary>
	BottleShooter shooter;

	// The level's scene with the prefs the menus would leave, after its first frame.
	void Load(string level, params string[] prefs)
	{
		shooter = Scene.Build(level);
		// Prefs are stored as ints only, after Build's reset and before the first frame, so Start
		// sees them. Float prefs are set by the tests themselves.
		foreach (string pref in prefs)
			PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
		Host.Frame(1 / 60f);
	}

	static void Play(params string[] commands)
	{
		foreach (string command in commands)
			Assert.True(Program.Play(command));
	}

	static int Pref(string name) { return PlayerPrefs.GetInt(name); }
	static GameObject Find(string name) { return GameObject.Find(name); }
	/// <summary>
	/// Lists clones of the stone prefab in scene order, which is creation order, so index 1 is the
	/// later stone.
	/// </summary>
	static GameObject[] Stones() { return Host.Live().Where(g => g.name == "Player(Clone)").ToArray(); }
	BottleColider Bottle(int i) { return (BottleColider)shooter.BottlePlane[i].GetComponent(typeof(BottleColider)); }
	float X(int i) { return shooter.BottlePlane[i].transform.position.x; }

	static void Place(GameObject placed, float x, float z)
	{
		placed.transform.position = new Vector3(x, placed.transform.position.y, z);
	}

	// Waits in half seconds until one of the named objects is in the scene.
	static GameObject Await(float seconds, params string[] names)
	{
		// Checks before each half-second wait. 'Shield(Clone)' matches 'Shield', but the uncloned
		// prefab name never does. The result is null once a wait takes the total past the given
		// seconds.
		for (float waited = 0; waited <= seconds; waited += 0.5f, Play("wait 0.5"))
			foreach (GameObject g in Host.Live())
				if (names.Contains(g.name.Replace("(Clone)", "")) && g.name.EndsWith("(Clone)"))
					return g;
		return null;
	}

	[Fact]
	public void LevelStartHidesTheWindOnClassicLevelsAndSetsUpTheRow()
	{
		Load("ClassicMedium");
		Assert.Null(GameObject.FindWithTag("WindFromLeft"));
		Assert.Null(GameObject.FindWithTag("WindFromRight"));
		Assert.False(GameObject.FindWithTag("WindValueText").guiText.enabled);
		// LastLoadedLevel is expected to be the level's place in Scene.Levels counted from 1: 2
		// for ClassicMedium here, 5 for WindMedium below.
		Assert.Equal(2, Pref("LastLoadedLevel"));
		Assert.Equal(1, Pref("IncrementScore"));
		Assert.Equal(new Vector3(5.644f, 0, -6), Find("Player(Clone)").transform.position);
		for (int i = 0; i < 3; i++)
		{
			Assert.False(Bottle(i).isBroken);
			Assert.Contains(shooter.BottlePlane[i].renderer.material.mainTexture, shooter.Bottels);
		}
	}

	[Fact]
	public void WindLevelStartShowsTheLeftArrowAndStoresAWind()
	{
		Load("WindMedium", "WindMaxSpeed=3");
		Assert.NotNull(GameObject.FindWithTag("WindFromLeft"));
		Assert.Null(GameObject.FindWithTag("WindFromRight"));
		Assert.True(GameObject.FindWithTag("WindValueText").guiText.enabled);
		Assert.InRange(PlayerPrefs.GetFloat("WindValue"), 0, 3);
		Assert.Equal(5, Pref("LastLoadedLevel"));
	}

	[Theory]
	[InlineData("ClassicEasy", 0, 2)]
	[InlineData("ClassicMedium", 0, 3)]
	[InlineData("ClassicHard", 0, 4)]
	[InlineData("WindEasy", 0, 4)]
	[InlineData("WindMedium", 0, 5)]
	[InlineData("WindHard", 0, 6)]
	[InlineData("ClassicEasy", 1, 7)]
	[InlineData("WindHard", 1, 11)]
	public void PointsPerHitFollowTheSceneAndTheBooster(string level, int boosted, int increment)
	{
		// With the booster the expected step is five higher: ClassicEasy's 2 becomes 7 and
		// WindHard's 6 becomes 11.
		Load(level, "IsScoreBoosted=" + boosted);
		Camera.main.SendMessage("ContinueHit");
		Assert.Equal(increment, Pref("IncrementScore"));
	}

	[Fact]
	public void ReleasingTheGrabbedStoneThrowsItAndStartsTheClock()
	{
		Load("ClassicEasy");
		GameObject stone = Find("Player(Clone)");
		// Pixel (640, 204) is the screen point of the stone at the spawn point, so press and
		// release both land on it. With no sideways drag, velocity z of 10 is expected.
		Play("swipe 640 204 640 204");
		Assert.Equal(0, stone.rigidbody.velocity.x);
		Assert.Equal(10, stone.rigidbody.velocity.z, 3);
		Assert.Equal(2, Stones().Length);
		Assert.Equal(new Vector3(5.644f, 0, -6), Stones()[1].transform.position);
		// The clock is expected to count from the throw, so two seconds later it reads 58.
		Play("wait 2");
		Assert.Contains("Time : 58", Host.Labels);
	}

	[Fact]
	public void TheSwipeSteersTheStoneAndAMissedPressThrowsNothing()
	{
		Load("ClassicEasy");
		// A press at (100, 600) hits no stone, so nothing is thrown and no new stone appears.
		Play("swipe 100 600 300 600");
		Assert.Single(Stones());
		Assert.Equal(0, Stones()[0].rigidbody.velocity.z);
		Play("swipe 640 204 740 204");
		float right = Stones()[0].rigidbody.velocity.x;
		Assert.True(right > 0);
		Play("swipe 640 204 440 204");
		// Dragging 200 pixels left is expected to give twice the sideways speed of 100 pixels
		// right, with the opposite sign; Stones()[1] is the stone thrown second.
		Assert.Equal(-2 * right, Stones()[1].rigidbody.velocity.x, 3);
		Assert.Equal(10, Stones()[1].rigidbody.velocity.z, 3);
	}

	[Fact]
	public void EachThrowOnAWindLevelRollsAWindAndItsSide()
	{
		Load("WindEasy", "IsRandomWindValue=1");
		for (int i = 0; i < 6; i++)
		{
			float before = PlayerPrefs.GetFloat("WindValue");
			Play("swipe 640 204 640 204");
			float wind = PlayerPrefs.GetFloat("WindValue");
			Assert.NotEqual(before, wind);
			Assert.InRange(wind, -5, 5);
			Assert.Equal(wind < 0, GameObject.FindWithTag("WindFromRight") != null);
			Assert.Equal(wind < 0, GameObject.FindWithTag("WindFromLeft") == null);
		}
	}

	[Fact]
	public void AStoneIntoTheMiddleOfABottleBreaksIt()
	{
		Load("ClassicEasy");
		Play("swipe 640 204 640 204", "wait 1");
		Assert.True(Bottle(1).isBroken);
		Assert.Contains(shooter.BottlePlane[1].renderer.material.mainTexture, shooter.BrokenBottels);
		Assert.Equal(1, Pref("Score"));
		Assert.Equal(10, Pref("TotalBottles"));
		Assert.NotNull(Find("Pop0(Clone)"));
		Assert.NotNull(Find("BrokeAnimation(Clone)"));
	}

	[Fact]
	public void OnlyAStoneWithinHalfAUnitOfAnUnbrokenBottleScores()
	{
		Load("ClassicEasy");
		// 0.64 to the right of the middle bottle: it only rocks.
		Play("swipe 640 204 700 204", "wait 1");
		Assert.False(Bottle(1).isBroken);
		Assert.Equal(0, Pref("Score"));
		// The second stone breaks the middle bottle. The third finds it already broken, so Score
		// and TotalBottles stay at one break's worth.
		Play("swipe 640 204 640 204", "wait 1", "swipe 640 204 640 204", "wait 1");
		Assert.Equal(1, Pref("Score"));
		Assert.Equal(10, Pref("TotalBottles"));
	}

	[Theory]
	[InlineData("WindEasy", 10)]
	[InlineData("WindMedium", 20)]
	[InlineData("WindHard", 25)]
	public void CoinsPerBrokenBottleFollowTheScene(string level, int coins)
	{
		Load(level);
		// SendMessage passes 0 to a receiver that takes one parameter.
		Camera.main.SendMessage("GotHit", 0);
		Assert.Equal(coins, Pref("TotalBottles"));
	}

	[Fact]
	public void BreaksInARowRaiseThePointsPerHitAndAMissResetsThem()
	{
		Load("ClassicMedium");
		Play("swipe 640 204 640 204", "wait 1");
		Assert.Equal(3, Pref("IncrementScore"));
		Play("swipe 640 204 437 204", "wait 1");
		Assert.Equal(4, Pref("Score"));
		Assert.Equal(5, Pref("IncrementScore"));
		// The middle bottle is broken, so this stone rolls past the row.
		Play("swipe 640 204 640 204", "wait 1");
		// Player.Update sends MissHit and destroys the stone once it passes z 1. That resets the
		// step and leaves only the resting stone.
		Assert.Equal(1, Pref("IncrementScore"));
		Assert.Single(Stones());
	}

	[Theory]
	[InlineData("ClassicMedium", new[] { 437, 640, 843 }, new[] { 0f, 0f, 0f }, 2.7058f, 8.5821f)]
	[InlineData("ClassicHard", new[] { 504, 778 }, new[] { 0f, 9f }, 2.7058f, 5.644f)]
	public void BreakingTheWholeRowBringsNewBottles(string level, int[] aims, float[] away, float low, float high)
	{
		Load(level);
		foreach (int aim in aims)
			Play("swipe 640 204 " + aim + " 204", "wait 0.7");
		for (int i = 0; i < aims.Length; i++)
		{
			Assert.True(Bottle(i).isBroken);
			// Broken bottles are moved to the given x before the wait. The new row is then
			// expected within low and high; in a row of two, the second bottle is expected from
			// 5.644 up.
			Place(shooter.BottlePlane[i], away[i], 0);
		}
		Play("wait 2");
		Assert.NotNull(Find("Stars(Clone)"));
		for (int i = 0; i < aims.Length; i++)
		{
			Assert.False(Bottle(i).isBroken);
			Assert.Contains(shooter.BottlePlane[i].renderer.material.mainTexture, shooter.Bottels);
		}
		Assert.InRange(X(0), low, high);
		Assert.InRange(X(1), aims.Length == 2 ? 5.644f : low, 8.5821f);
	}

	[Fact]
	public void InABonusRoundABrokenBottleComesBackByItself()
	{
		Load("ClassicEasy", "isBonus=1");
		Play("swipe 640 204 640 204", "wait 0.7");
		Assert.True(Bottle(1).isBroken);
		// Half a second later the bonus round is expected to have restored the bottle.
		Play("wait 0.5");
		Assert.False(Bottle(1).isBroken);
		Assert.Contains(shooter.BottlePlane[1].renderer.material.mainTexture, shooter.Bottels);
	}

	[Theory]
	[InlineData(4, 0.02f)]
	[InlineData(9, 0.04f)]
	public void HardBottlesSlideTowardEachOther(int level, float step)
	{
		Load("ClassicHard", "Level=" + level);
		Play("wait 1");
		// Load runs one frame and 'wait 1' sixty, so there are 61 steps. Level 4 gives 4.2 + 61 ×
		// 0.02 = 5.42 and 7.1 − 1.22 = 5.88.
		Assert.Equal(4.2f + 61 * step, X(0), 3);
		Assert.Equal(7.1f - 61 * step, X(1), 3);
	}

	[Fact]
	public void HardBottlesAndTheBombWrapToTheOtherEdge()
	{
		Load("ClassicHard", "Level=4");
		Camera.main.SendMessage("CreateBomb");
		GameObject bomb = Find("Bomb(Clone)");
		// Each bottle is placed one step from an edge. Bottle 0, moving right, goes past 8.5821,
		// and bottle 1, moving left, goes below 2.7058, so both are expected at the other edge
		// within the six frames of 'wait 0.1'.
		Place(shooter.BottlePlane[0], 8.58f, 0);
		Place(shooter.BottlePlane[1], 2.71f, 0);
		Place(bomb, 2.71f, -0.5f);
		Play("wait 0.1");
		Assert.InRange(X(0), 2.7058f, 3);
		Assert.InRange(X(1), 8.3f, 8.5821f);
		Assert.InRange(bomb.transform.position.x, 8.3f, 8.5821f);
	}

	[Theory]
	[InlineData("WindEasy", true)]
	[InlineData("ClassicEasy", false)]
	public void WindPushesAThrownStonePastTheLineOnWindLevelsOnly(string level, bool pushed)
	{
		Load(level);
		// The resting stone reads it when it starts, in the next frame.
		PlayerPrefs.SetFloat("WindValue", 2);
		GameObject stone = Find("Player(Clone)");
		Play("swipe 640 204 640 204", "wait 0.15");
		Assert.Equal(5.644f, stone.transform.position.x);
		Play("wait 0.3");
		Assert.Equal(pushed, stone.transform.position.x > 5.7f);
	}

	[Fact]
	public void TheHudShowsABonusRoundAndCountsTheScoreUp()
	{
		Load("ClassicEasy", "isBonus=1", "Target=20", "Level=2");
		// The labels come in this order: score, the bonus or target line, level, then time; a
		// bonus round starts at 30 seconds.
		Assert.Equal(new[] { "Score : 0", "Bonus Stage", "Level : 2", "Time : 30" }, Host.Labels);
		Play("swipe 640 204 640 204", "wait 0.6");
		Assert.Equal(1, Pref("Score"));
		// The pref already holds the point while the label still shows 0; the label catches up
		// within 0.3 s.
		Assert.Contains("Score : 0", Host.Labels);
		Play("wait 0.3");
		Assert.Contains("Score : 1", Host.Labels);
	}

	[Fact]
	public void TheHudShowsTheTargetAndTheWindToTwoDecimals()
	{
		Load("WindEasy", "Target=20");
		PlayerPrefs.SetFloat("WindValue", -1.234f);
		Play("wait 0.1");
		Assert.Equal(new[] { "Score : 0", "Target : 20", "Level : 1", "Time : 60" }, Host.Labels);
		Assert.Equal("1.23", GameObject.FindWithTag("WindValueText").guiText.text);
	}

	[Fact]
	public void WhenTimeRunsOutTheScoreIsSavedAndTheLevelsMenuLoads()
	{
		Load("ClassicEasy");
		Play("swipe 640 204 640 204", "wait 61");
		Assert.NotNull(Find("Timeup(Clone)"));
		Assert.Contains("Time : 0", Host.Labels);
		GameObject stone = Stones().Single();
		Play("swipe 640 204 640 204");
		// After time is up a swipe throws nothing, and the levels menu loads only later.
		Assert.Equal(0, stone.rigidbody.velocity.z);
		Assert.Equal("ClassicEasy", Application.loadedLevelName);
		Play("wait 1.5");
		Assert.Equal("Levels", Application.loadedLevelName);
		Assert.Equal(1, Pref("Score"));
	}

	[Fact]
	public void PausingFreezesTheGameUntilResumeAndExitLeavesForStartup()
	{
		Load("ClassicEasy", "TotalBottles=100");
		Play("swipe 640 204 640 204", "wait 1", "escape", "wait 5");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Time : 59", Host.Labels);
		// GUI.Button counts y from the top, so the click at y 390 lands at 330 there and the later
		// one at 270 lands at 450.
		Play("click 640 390", "wait 1");
		Assert.Contains("Time : 58", Host.Labels);
		Play("pause", "wait 2");
		Assert.Contains("Time : 58", Host.Labels);
		PlayerPrefs.SetInt("TotalBottles", 0);
		Play("click 640 270");
		Assert.Equal("Startup", Application.loadedLevelName);
		// The pref is zeroed before exit, yet 110 is expected: the 100 loaded at start plus 10 for
		// the break.
		Assert.Equal(110, Pref("TotalBottles"));
	}

	[Fact]
	public void AShieldAppearsAtABottle()
	{
		Load("ClassicEasy", "isShield=1", "Level=1");
		// The isShield pref is expected to be cleared during the first frame.
		Assert.Equal(0, Pref("isShield"));
		GameObject shield = Await(28, "Shield");
		Assert.InRange(Time.time, 25, 28);
		Assert.Contains(shield.transform.position, shooter.BottlePlane.Select(b => b.transform.position));
	}

	[Theory]
	[InlineData("IsShieldRemoved=1")]
	[InlineData("isBonus=1")]
	public void NoShieldComesOnceRemovedOrInABonusRound(string pref)
	{
		Load("ClassicEasy", "isShield=1", "Level=1", pref);
		Play("wait 28");
		Assert.Null(Find("Shield(Clone)"));
	}

	[Fact]
	public void AStoneIntoTheBombBlowsItUpAndLoadsBombHit()
	{
		Load("ClassicEasy", "isBomb=1", "Level=1");
		GameObject bomb = Await(57, "Bomb");
		Assert.InRange(Time.time, 52, 57);
		Place(bomb, 5.644f, -3);
		GameObject stone = Find("Player(Clone)");
		// The bomb's 0.5 box sits three units ahead of the stone, which moves at 10 per second.
		// They overlap once the gap drops below 0.5, after 0.25 s, well within the 21 frames of
		// 'wait 0.35'.
		Play("swipe 640 204 640 204", "wait 0.35");
		Assert.NotNull(Find("Explosion(Clone)"));
		Assert.True(stone == null);
		Play("wait 1");
		Assert.Equal("BombHit", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("IsBombRemoved=0", true)]
	[InlineData("IsBombRemoved=1", false)]
	public void ABombGoesByItselfAndNoneComesOnceRemoved(string pref, bool comes)
	{
		Load("ClassicEasy", "Level=1", pref);
		Camera.main.SendMessage("CreateBomb");
		Play("wait 1.9");
		Assert.Equal(comes, Find("Bomb(Clone)") != null);
		Play("wait 6.2");
		Assert.Null(Find("Bomb(Clone)"));
	}

	[Fact]
	public void AStoneIntoTwoHundredCoinsPaysThem()
	{
		Load("ClassicEasy", "Level=3", "FiftyProbability=0", "FiveHundredProbability=0");
		GameObject coins = Await(27, "TwoHundredCoins");
		Assert.InRange(Time.time, 24, 27);
		// It drifts to the stone's path by the time the stone gets there.
		Place(coins, 5.944f, -3);
		// The coins start 0.3 right of the stone's 5.644 and drift 0.02 left per frame. They stay
		// inside the 0.5 sideways gap that two half-unit boxes allow while the stone closes in.
		Play("swipe 640 204 640 204", "wait 0.4");
		Assert.Equal(200, Pref("TotalBottles"));
		Assert.NotNull(Find("CoinAnimation(Clone)"));
	}

	[Theory]
	[InlineData("100", "70", "FiftyCoins", "TwoHundredCoins")]
	[InlineData("0", "100", "ScoreBooster", "FiveHundredCoins")]
	public void ThePowerUpRollPicksWithinItsBands(string fifty, string fiveHundred, string low, string high)
	{
		Load("ClassicEasy", "Level=3", "FiftyProbability=" + fifty, "FiveHundredProbability=" + fiveHundred);
		GameObject picked = Await(27, "FiftyCoins", "TwoHundredCoins", "FiveHundredCoins", "ScoreBooster");
		// FiftyProbability 100 with FiveHundredProbability 70 is expected to give fifty or two
		// hundred coins; 0 with 100 gives a booster or five hundred.
		Assert.Contains(picked.name, new[] { low + "(Clone)", high + "(Clone)" });
	}

	[Theory]
	[InlineData("FiftyCoins", "TotalBottles", 50)]
	[InlineData("TwoHundredCoins", "TotalBottles", 200)]
	[InlineData("FiveHundredCoins", "TotalBottles", 500)]
	[InlineData("ScoreBooster", "RemainingScoreBooster", 1)]
	public void EachPickupDriftsWrapsPaysAndGoesByItself(string pickup, string pref, int reward)
	{
		Load("ClassicEasy", "Level=1");
		Camera.main.SendMessage("Create" + pickup);
		GameObject first = Find(pickup + "(Clone)");
		Place(first, 2.72f, -0.5f);
		Play("wait 0.1");
		// Placed at 2.72, the pickup moves to 2.70 in the first frame, which is below 2.7058, so
		// it wraps to 8.5821; five more frames take it to 8.4821.
		Assert.InRange(first.transform.position.x, 8.45f, 8.5f);
		Place(first, 5.944f, -3);
		Play("swipe 640 204 640 204", "wait 0.4");
		Assert.Equal(reward, Pref(pref));
		Assert.True(first == null);
		Camera.main.SendMessage("Create" + pickup);
		// In ScoreBooster and TwoHundredCoins, life is Random.Range(2, 8), an int from 2 to 7
		// seconds, so 8.1 s outlasts it.
		Play("wait 8.1");
		Assert.Null(Find(pickup + "(Clone)"));
	}
}
