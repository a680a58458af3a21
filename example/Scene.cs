/*
 * Builds one level's objects by hand. It resets the host for the level, then makes the camera that
 * carries BottleShooter and fills the shooter's fields with named assets, prefabs and a row of
 * bottles, each bottle holding a BottleColider wired to shared pop texts and positions. Prefabs
 * are taken off the scene list, so only their copies take part in frames. Build has to run before
 * any pref is set, since its reset clears them.
 */
using UnityEngine;

// What the engine's scene file would hold for one level, in world units, the camera looking along +z.
// Art is blank placeholders with names.
public static class Scene
{
	public static readonly string[] Levels = { "ClassicEasy", "ClassicMedium", "ClassicHard", "WindEasy", "WindMedium", "WindHard" };

	public static BottleShooter Build(string level)
	{
		Host.Reset(level);
		// The MainCamera tag lets Camera.main find this object, so the scripts'
		// Camera.main.SendMessage calls reach the BottleShooter added below.
		GameObject camera = Make("Main Camera", 5.644f, 1, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		BottleShooter shooter = camera.AddComponent<BottleShooter>();
		shooter.Bottels = Looks<Texture2D>("Bottle");
		shooter.BrokenBottels = Looks<Texture2D>("BrokenBottle");
		shooter.BrokenBottelsAnimation = Looks<Material>("BrokeAnimation");
		shooter.BrokeAnimation = Prefab("BrokeAnimation", 0);
		shooter.BrokeAnimation.AddComponent<Renderer>();

		// The stone gets a Rigidbody, and Host.Step needs one on at least one side of a pair
		// before it sends OnTriggerEnter.
		shooter.Player = Prefab("Player", 0.5f);
		shooter.Player.AddComponent<Rigidbody>();
		shooter.Player.AddComponent<Player>();
		shooter.Player.AddComponent<ApplyWind>();

		// Hard levels have two bottles, the others three; the row stands at z = 0.
		float[] row = level.EndsWith("Hard") ? new[] { 4.2f, 7.1f } : new[] { 3.5f, 5.644f, 7.8f };
		// Seven pop texts and six positions are made once and shared by every bottle; the
		// positions run from x 3 to 8 at height 3.
		TextMesh[] pops = new TextMesh[7];
		for (int i = 0; i < pops.Length; i++)
			pops[i] = Prefab("Pop" + i, 0).AddComponent<TextMesh>();
		Transform[] places = new Transform[6];
		for (int i = 0; i < places.Length; i++)
			places[i] = Make("PopPosition" + i, 3 + i, 3, 0).transform;
		shooter.maxBottle = row.Length;
		shooter.BottlePlane = new GameObject[row.Length];
		for (int i = 0; i < row.Length; i++)
		{
			GameObject bottle = shooter.BottlePlane[i] = Make("Bottle", row[i], 1, 0);
			// Around the bottle's height of 1 this box spans y 0 to 2 and x ±0.5, so a stone
			// rolling at y 0 can overlap it.
			bottle.AddComponent<Collider>().size = new Vector3(1, 2, 0.5f);
			bottle.AddComponent<Renderer>().material = new Material { name = "Bottle" };
			bottle.AddComponent<AudioSource>();
			bottle.AddComponent<Animation>();
			BottleColider colider = bottle.AddComponent<BottleColider>();
			// myPosition is the bottle's index into BottlePlane.
			colider.myPosition = i;
			colider.BreakSound = new AudioClip { name = "Break" };
			colider.HitSound = new AudioClip { name = "Hit" };
			colider.scorePop = pops[0];
			colider.yesPop = pops[1];
			colider.bravoPop = pops[2];
			colider.awesomePop = pops[3];
			colider.perfectPop = pops[4];
			colider.coolPop = pops[5];
			colider.nicePop = pops[6];
			colider.yesPos = places[0];
			colider.bravoPos = places[1];
			colider.awesomePos = places[2];
			colider.perfectPos = places[3];
			colider.coolPos = places[4];
			colider.nicePos = places[5];
		}

		// Pixel (640, 204) looks at this point: (204/720 × 2 − 1) × tan 30° ≈ −0.25 per unit of
		// depth, and four units in from the camera's y of 1 that reaches y 0.
		shooter.SpwanPoint = Make("SpwanPoint", 5.644f, 0, -6).transform;
		shooter.shield = Prefab("Shield", 0.5f);
		shooter.stars = Prefab("Stars", 0);
		shooter.bombObj = Prefab("Bomb", 0.5f);
		Bomb bomb = shooter.bombObj.AddComponent<Bomb>();
		bomb.bombAnimation = Prefab("Explosion", 0);
		bomb.exploisionSound = new AudioClip { name = "Explosion" };
		shooter.bombObj.AddComponent<AudioSource>();
		GameObject coinAnimation = Prefab("CoinAnimation", 0);
		shooter.fiftyCoins = Prefab("FiftyCoins", 0.5f);
		shooter.fiftyCoins.AddComponent<FiftyCoins>().coinAnimation = coinAnimation;
		shooter.twoHundredCoins = Prefab("TwoHundredCoins", 0.5f);
		shooter.twoHundredCoins.AddComponent<TwoHundredCoins>().coinAnimation = coinAnimation;
		shooter.fiveHundredCoins = Prefab("FiveHundredCoins", 0.5f);
		shooter.fiveHundredCoins.AddComponent<FiveHundredCoins>().coinAnimation = coinAnimation;
		shooter.scoreBooster = Prefab("ScoreBooster", 0.5f);
		shooter.scoreBooster.AddComponent<ScoreBooster>().coinAnimation = coinAnimation;

		// One GUIStyle object serves all four styles.
		shooter.resumeStyle = shooter.exitStyle = shooter.leftTextStyle = shooter.rightTextStyle = new GUIStyle();
		shooter.timeupPos = Make("TimeupPosition", 5.644f, 2, 0).transform;
		shooter.TimeupObj = Prefab("Timeup", 0);
		shooter.timeAudio = new AudioClip { name = "TimeUp" };
		shooter.starSound = new AudioClip { name = "Stars" };

		// Both arrows start live, and FindWithTag sees them only while they stay live and active.
		Make("WindFromLeft", 3, 3, 0).tag = "WindFromLeft";
		Make("WindFromRight", 8, 3, 0).tag = "WindFromRight";
		GameObject readout = Make("WindValueText", 5.644f, 3, 0);
		readout.tag = "WindValueText";
		readout.AddComponent<GUIText>();
		return shooter;
	}

	static GameObject Make(string name, float x, float y, float z)
	{
		GameObject made = new GameObject(name);
		made.transform.position = new Vector3(x, y, z);
		return made;
	}

	// Kept out of the scene; a box of the given size where it is above 0.
	static GameObject Prefab(string name, float box)
	{
		GameObject prefab = Host.Prefab(Make(name, 0, 0, 0));
		if (box > 0)
			prefab.AddComponent<Collider>().size = new Vector3(box, box, box);
		return prefab;
	}

	/// <summary>
	/// Makes three assets with suffixes 1 to 3: Looks&lt;Texture2D&gt;("Bottle") gives Bottle1,
	/// Bottle2 and Bottle3.
	/// </summary>
	static T[] Looks<T>(string name) where T : Object, new()
	{
		return new[] { new T { name = name + "1" }, new T { name = name + "2" }, new T { name = name + "3" } };
	}
}
