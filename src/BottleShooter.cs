/*
 * Runs one round of a bottle-throwing scene: Start reads settings and one-shot flags from
 * PlayerPrefs, picks per-scene score and movement values, gives each bottle slot a random texture
 * and spawns the first stone. Each frame, Update slides the bottles in the hard scenes, counts
 * down the timer, turns a drag that began on a stone into a throw through DoInput, and spawns
 * shields, bombs and pickups on their intervals. GotHit marks a slot broken and pays out currency,
 * and once every slot is broken in a normal stage, AllNewBottle refills them all. After each throw
 * a fresh stone is created in LateUpdate, and OnGUI draws score, target, level, time and the pause
 * menu. Score, combo, wind and currency are shared with other code through PlayerPrefs keys.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BottleShooter : MonoBehaviour
{
	public Texture2D[] Bottels;
	public Texture2D[] BrokenBottels;
	public Material[] BrokenBottelsAnimation;
	public GameObject BrokeAnimation;
	public GameObject Player;
	/// <summary>
	/// For each slot, an index into Bottels that also picks the matching BrokenBottels texture and
	/// BrokenBottelsAnimation material, so those arrays need at least as many entries as Bottels.
	/// </summary>
	int[] BootlePattern;
	/// <summary>
	/// True once the slot at that index has been hit; cleared whenever the slot is refilled.
	/// </summary>
	public bool[] BootleHits;
	/// <summary>
	/// Number of bottle slots in use; BottlePlane must hold at least this many objects, each with a
	/// BottleColider component, or Start throws.
	/// </summary>
	public int maxBottle;
	public GameObject[] BottlePlane;
	public Transform SpwanPoint;
	/// <summary>
	/// Set by CreatePlayer after a throw and consumed in LateUpdate, which spawns the next stone.
	/// </summary>
	public bool ForceAdded = false;
	/// <summary>
	/// Bottles broken since the last refill; reaching maxBottle in a normal stage starts
	/// AllNewBottle and resets this to zero.
	/// </summary>
	int HitCount = 0;

	private Vector3 touchStart,touchEnd;
	/// <summary>
	/// Set only when a press lands on a spawned stone, so a drag that starts elsewhere is not
	/// thrown.
	/// </summary>
	private bool touched;
	RaycastHit hit;
	GameObject CurrentPlayer;

	/// <summary>
	/// Combo multiplier mirrored to the IncrementScore key: it starts at 1, grows by addScore on
	/// each ContinueHit and drops back to 1 on MissHit.
	/// </summary>
	public int IncrementScore;

	/// <summary>
	/// Each interval and last-time pair holds the wait before the next spawn and when the last
	/// spawn happened, compared against Time.time in Update.
	/// </summary>
	private float shieldInterval;
	private float lastShieldTime;
	private float BombInterval;
	private float lastBombTime;
	private float PowerUpInterval;
	private float lastPowerUpTime;

	public GameObject shield;
	public GameObject stars;
	public GameObject bombObj;
	public GameObject fiftyCoins;
	public GameObject twoHundredCoins;
	public GameObject fiveHundredCoins;
	public GameObject scoreBooster;

	public GUIStyle resumeStyle;
	public GUIStyle exitStyle;
	public GUIStyle leftTextStyle;
	public GUIStyle rightTextStyle;
	
	public int level;
	
	// timelimit for this level
	public int timelimit;
	
	// endtime to finish level
	public float endTime;
	
	// is game started
	public bool gameStart;
	
	// left time in seconds
	private int timeLeft;
	
	// Player final score
	private float fScore;
	private int iScore;
	
	// is game is pause
	public bool ispause;
	
	// pause time
	public float pauseTime;
	
	// level timer, if timer runs out then level is failed
	public float timer;
	
	private bool istimeup;

	// if condition to true then powerups are allowed to shown randomly 
	private bool isShield = false, isBomb = false, isBonus = false, isPowerUp = false;

	public Transform timeupPos;
	public GameObject TimeupObj;

	public AudioClip timeAudio;//specify this audio clip
	public AudioClip starSound;
	
	// resume/exit button width and height
	private float buttonHeight;
	private float buttonWidth;

	// to increce score based on ClassicEasy, ClassicMedium, ClassicHard, WindEasy, WindMedium, WindHard
	int addScore;

	//move hard one bottles (ClassicHard, WindHard)
	float moveHardSpeed;

	// wind speed each scene start
	float windValue;

	/// <summary>
	/// Currency balance, read from TotalBottles in Start and written back to it whenever it
	/// changes.
	/// </summary>
	int totalBottles;

	/// <summary>
	/// Pickup chosen for this scene: 0 none, 1 fifty coins, 2 two hundred coins, 3 five hundred
	/// coins, 4 score booster.
	/// </summary>
	int whichPowerUp;

	/// <summary>
	/// Multiplier applied to the drag vector when throwing; defaults to 50.
	/// </summary>
	int stoneSpeed;
	int windMaxSpeed;

	GameObject windFromLeft, windFromRight;

	GUIText windValueText;

	// Use this for initialization
	public virtual void Start ()
	{
		IncrementScore = 1;
		totalBottles = PlayerPrefs.GetInt("TotalBottles");

		stoneSpeed = PlayerPrefs.GetInt("StoneSpeed", 50);
		windMaxSpeed = PlayerPrefs.GetInt("WindMaxSpeed", 5);

		if(Application.loadedLevelName == "ClassicEasy" || Application.loadedLevelName == "ClassicMedium" || Application.loadedLevelName == "ClassicHard")
		{
			windFromLeft = GameObject.FindWithTag("WindFromLeft");
			windFromRight = GameObject.FindWithTag("WindFromRight");
			windValueText = GameObject.FindWithTag("WindValueText").guiText;
			windFromRight.SetActive(false);
			windFromLeft.SetActive(false);
			windValueText.enabled = false;
		}

		if(Application.loadedLevelName == "WindEasy" || Application.loadedLevelName == "WindMedium" || Application.loadedLevelName == "WindHard")
		{
			windFromLeft = GameObject.FindWithTag("WindFromLeft");
			windFromRight = GameObject.FindWithTag("WindFromRight");
			windValueText = GameObject.FindWithTag("WindValueText").guiText;
			windFromRight.SetActive(false);
			windFromLeft.SetActive(true);
			windValueText.enabled = true;
		}

		// Pickups appear only on levels divisible by three. Random.Range(1, 100) yields 1 to 99,
		// so with the default thresholds 65 and 75 the bands are 1-64 fifty coins, 65-69 score
		// booster, 70-74 five hundred coins and 75-99 two hundred coins.
		if(PlayerPrefs.GetInt("Level") % 3 == 0)
		{
			isPowerUp = true;
			int probability = Random.Range(1, 100);
			
			if(probability >= 1 && probability < PlayerPrefs.GetInt("FiftyProbability", 65))
			{
				whichPowerUp = 1;
				// The first wait is computed in integers before it becomes a float: at level 3
				// with a roll of 6, (60 - 9) / 2 gives 25 seconds, not 25.5.
				PowerUpInterval = (60 - (PlayerPrefs.GetInt("Level", 1) + Random.Range(5, 10))) / 2;
				lastPowerUpTime = Time.time;
			}
			
			if(probability >= PlayerPrefs.GetInt("FiftyProbability", 65) && probability < 70)
			{
				whichPowerUp = 4;
				PowerUpInterval = (60 - (PlayerPrefs.GetInt("Level", 1) + Random.Range(5, 10))) / 2;
				lastPowerUpTime = Time.time;
			}
			
			if(probability >= 70 && probability < PlayerPrefs.GetInt("FiveHundredProbability", 75))
			{
				whichPowerUp = 3;
				PowerUpInterval = (60 - (PlayerPrefs.GetInt("Level", 1) + Random.Range(5, 10))) / 2;
				lastPowerUpTime = Time.time;
			}
			
			if(probability >= PlayerPrefs.GetInt("FiveHundredProbability", 75) && probability <= 100)
			{
				whichPowerUp = 2;
				PowerUpInterval = (60 - (PlayerPrefs.GetInt("Level", 1) + Random.Range(5, 10))) / 2;
				lastPowerUpTime = Time.time;
			}
		}
		else
		{
			whichPowerUp = 0;
		}

		if (Application.loadedLevelName == "WindEasy" || Application.loadedLevelName == "WindMedium" || Application.loadedLevelName == "WindHard")
		{
			// Initial wind strength between zero and windMaxSpeed, stored so OnGUI can show it; it
			// blows from the left, since only that indicator is active.
			windValue = Random.Range(0f, windMaxSpeed);
			
			PlayerPrefs.SetFloat("WindValue", windValue);
		}

		// The base combo step grows with scene difficulty from 1 to 5, and an active score boost
		// adds 5 to each.
		if (Application.loadedLevelName == "ClassicEasy")
		{
			if (PlayerPrefs.GetInt("IsScoreBoosted") == 1)
				addScore = 6;
			else
				addScore = 1;
		}

		if (Application.loadedLevelName == "ClassicMedium")
		{
			if (PlayerPrefs.GetInt("IsScoreBoosted") == 1)
				addScore = 7;
			else
				addScore = 2;
		}

		if (Application.loadedLevelName == "ClassicHard" || Application.loadedLevelName == "WindEasy")
		{
			if (PlayerPrefs.GetInt("IsScoreBoosted") == 1)
				addScore = 8;
			else
				addScore = 3;
		}

		if (Application.loadedLevelName == "WindMedium")
		{
			if (PlayerPrefs.GetInt("IsScoreBoosted") == 1)
				addScore = 9;
			else
				addScore = 4;
		}

		if (Application.loadedLevelName == "WindHard")
		{
			if (PlayerPrefs.GetInt("IsScoreBoosted") == 1)
				addScore = 10;
			else
				addScore = 5;
		}

		if (Application.loadedLevelName == "ClassicHard" || Application.loadedLevelName == "WindHard")
		{
			// Per-frame sliding speed for the two moving bottles: level 4 gives 0.02, and above
			// level 7 it is capped at 0.04.
			if (PlayerPrefs.GetInt("Level") > 7)
				moveHardSpeed = 0.04f;
			else
				moveHardSpeed = (PlayerPrefs.GetInt("Level")) * 0.005f;
		}

		// Records which scene ran as a code from 1 to 6 under LastLoadedLevel.
		if (Application.loadedLevelName == "ClassicEasy")
			PlayerPrefs.SetInt("LastLoadedLevel", 1);

		if (Application.loadedLevelName == "ClassicMedium")
			PlayerPrefs.SetInt("LastLoadedLevel", 2);

		if (Application.loadedLevelName == "ClassicHard")
			PlayerPrefs.SetInt("LastLoadedLevel", 3);

		if (Application.loadedLevelName == "WindEasy")
			PlayerPrefs.SetInt("LastLoadedLevel", 4);

		if (Application.loadedLevelName == "WindMedium")
			PlayerPrefs.SetInt("LastLoadedLevel", 5);

		if (Application.loadedLevelName == "WindHard")
			PlayerPrefs.SetInt("LastLoadedLevel", 6);

		// The shown score starts at the saved total; OnGUI then counts fScore up toward any later
		// increase.
		fScore = PlayerPrefs.GetInt("Score", 0);
		iScore = Mathf.FloorToInt(fScore);

		BootlePattern = new int[maxBottle];
		BootleHits = new bool[maxBottle];
		// Gives each slot a random unbroken bottle and clears its collider's broken flag.
		for (int x = 0; x < maxBottle; x++)
		{
			BootlePattern[x] = Random.Range(0, Bottels.Length);
			BootleHits[x] = false;
			BottlePlane[x].renderer.material.mainTexture = Bottels[BootlePattern[x]];
			((BottleColider)BottlePlane[x].GetComponent(typeof(BottleColider))).isBroken = false;
		}
		// Spawns the first stone; later ones come from LateUpdate.
		Instantiate(this.Player, SpwanPoint.position, Quaternion.identity);

		PlayerPrefs.SetInt("IncrementScore", IncrementScore);

		// The shield, bomb and bonus flags are one-shot: each is consumed and reset to 0 here, so
		// it applies to this scene only.
		if (PlayerPrefs.GetInt("isShield", 0) == 0)
		{
			isShield = false;
		}
		else
		{
			isShield = true;
			// At level 2 with a roll of 5, the first shield waits (60 - 7) / 2 = 26 seconds; after
			// that, Update picks 15 to 29 seconds.
			shieldInterval = (60 - (PlayerPrefs.GetInt("Level", 1) + Random.Range(5, 10))) / 2;
			lastShieldTime = Time.time;
			PlayerPrefs.SetInt("isShield", 0);
		}

		if (PlayerPrefs.GetInt("isBomb", 0) == 0)
		{
			isBomb = false;
		}
		else
		{
			isBomb = true;
			// The bomb's first wait is not halved: level 2 with a roll of 3 gives 55 seconds.
			BombInterval = 60 - (PlayerPrefs.GetInt("Level", 1) + Random.Range(3, 8));
			lastBombTime = Time.time;
			PlayerPrefs.SetInt("isBomb", 0);
		}

		if (PlayerPrefs.GetInt("isBonus", 0) == 0)
		{
			isBonus = false;
			timelimit = 60;
			timeLeft = timelimit;//int with time
			timer = timelimit;//decremental timer for time limit
		}
		else
		{
			// A bonus stage lasts 30 seconds instead of 60 and turns off shields and bombs even if
			// their flags were set.
			timelimit = 30;
			timeLeft = timelimit;//int with time
			timer = timelimit;//decremental timer for time limit
			isBonus = true;
			isBomb = false;
			isShield = false;
			PlayerPrefs.SetInt("isBonus", 0);
		}

		// Screen.height / 12 is integer division: a 720-pixel screen gives buttons 60 high and
		// 212.4 wide.
		buttonHeight = Screen.height / 12;//some math to set height
		buttonWidth = buttonHeight * 3.54f;//some math to set width
	}

	public virtual void saveGameState()
	{
		PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0));
	}

	public virtual IEnumerator BombHit()
	{
		// Setting istimeup first blocks input, timeout handling and spawns during the one-second
		// delay before the BombHit scene loads.
		istimeup = true;
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("BombHit");
	}

	/// <summary>
	/// Coin pickups add to the currency balance and save it at once; the other two amounts work the
	/// same way.
	/// </summary>
	public virtual void FiftyCoins()
	{
		totalBottles = totalBottles + 50;

		PlayerPrefs.SetInt("TotalBottles", totalBottles);
	}

	public virtual void TwoHundredCoins()
	{
		totalBottles = totalBottles + 200;

		PlayerPrefs.SetInt("TotalBottles", totalBottles);
	}

	public virtual void FiveHundredCoins()
	{
		totalBottles = totalBottles + 500;
		
		PlayerPrefs.SetInt("TotalBottles", totalBottles);
	}

	public virtual void ScoreBooster()
	{
		// Banks one more score booster under RemainingScoreBooster instead of applying it now.
		int tempScoreBooster = PlayerPrefs.GetInt("RemainingScoreBooster") + 1;
		
		PlayerPrefs.SetInt("RemainingScoreBooster", tempScoreBooster);
	}

	public virtual void OnApplicationPause()//Unity fires this automatically
	{
		pauseGame();
	}

	public virtual IEnumerator timeUP()
	{
		// Plays the alarm, blocks further input and spawns, shows the time-up object, then returns
		// to the Levels scene after 1.5 seconds.
		audio.PlayOneShot(timeAudio);
		istimeup = true;
		saveGameState();

		Instantiate(TimeupObj, timeupPos.position, Quaternion.identity);
		yield return new WaitForSeconds(1.5f);

		Application.LoadLevel("Levels");
	}
	
	//Function to pause the game
	public virtual void pauseGame()
	{
		// The pause start is kept both in PlayerPrefs and in pauseTime; resumeGame reads the
		// PlayerPrefs copy.
		PlayerPrefs.SetFloat("pausetime",Time.realtimeSinceStartup);
		
		pauseTime = Time.realtimeSinceStartup;
		
		Time.timeScale = 0;		//Freeze the games
		
		ispause = true;
	}
	
	//Function to resume a game
	public virtual void resumeGame()
	{
		// Pushes endTime back by the time spent paused, measured in real time because timeScale
		// was zero.
		endTime += Time.realtimeSinceStartup - PlayerPrefs.GetFloat("pausetime");

		ispause = false;

		Time.timeScale = 1;
	
	}

	public virtual void OnGUI()
	{
		GUI.Box(new Rect(10, 18, 175, 30), string.Empty);//Score
		GUI.Box(new Rect(10, 50, 175, 30), string.Empty);//Target
		GUI.Box(new Rect(Screen.width - 120, 18, 175, 30), string.Empty);//Time
		GUI.Box(new Rect(Screen.width - 120, 50, 175, 30), string.Empty);//level

		GUI.Label(new Rect(10, 18, 150, 30), "Score : " + iScore, leftTextStyle);
		// Counts the shown score up by 0.1 per OnGUI call until it reaches the saved Score, so a
		// gain of 3 takes about 30 calls.
		if (fScore < PlayerPrefs.GetInt("Score", 0))
		{
			fScore += 0.1f;
			iScore = Mathf.FloorToInt(fScore);
		}

		if (Application.loadedLevelName == "WindEasy" || Application.loadedLevelName == "WindMedium" || Application.loadedLevelName == "WindHard")
			windValueText.text = "" + Mathf.Abs(PlayerPrefs.GetFloat("WindValue")).ToString("F2");

		string strBonus;

		if(isBonus)
			strBonus = "Bonus Stage";
		else
			strBonus = "Target : " + PlayerPrefs.GetInt("Target");

		GUI.Label(new Rect(10, 48, 150, 30), strBonus, leftTextStyle);

		GUI.Label(new Rect(Screen.width - 120, 48, 150, 30), "Level : " + PlayerPrefs.GetInt("Level", 1), rightTextStyle);//Level
		
		// timeLeft is the floor of timer, so it turns negative as soon as timer drops below zero;
		// setting istimeup stops timeUP from being started again.
		if (timeLeft < 0 && !istimeup)
		{
			istimeup = true;
			StartCoroutine(timeUP());
		}
		else
		{
			// Clamps the display so it never shows a negative time.
			int leftTime = ( timeLeft <= 0 ? 0 : timeLeft);
			GUI.Label(new Rect(Screen.width - 120, 18, 200, 30), "Time : " + leftTime, rightTextStyle);//Time
		}

		if (ispause)
		{
			if(GUI.Button(new Rect(Screen.width/2 - buttonWidth/2, Screen.height/2 - buttonHeight , buttonWidth, buttonHeight), "Resume", resumeStyle))
				resumeGame();

			if(GUI.Button(new Rect(Screen.width/2 - buttonWidth/2, Screen.height/2 + buttonHeight , buttonWidth, buttonHeight), "Exit", exitStyle))
			{
				// Saves the currency balance before leaving for the Startup scene.
				PlayerPrefs.SetInt("TotalBottles", totalBottles);
				Application.LoadLevel("Startup");
			}
		}
	}

	public virtual void CreateShield()
	{
		// Skipped when IsShieldRemoved is 1; otherwise the shield appears at a randomly chosen
		// bottle slot.
		if (PlayerPrefs.GetInt("IsShieldRemoved") != 1)
		{
			int randomBottle = Random.Range(0, maxBottle);
			Vector3 originalPosition = BottlePlane[randomBottle].transform.position;
			Instantiate(shield, originalPosition, Quaternion.Euler(0, 180, 180));
		}
	}

	public virtual void CreateBomb()
	{
		if (PlayerPrefs.GetInt("IsBombRemoved") != 1)
		{
			int randomBottle = Random.Range(0, maxBottle);
			Vector3 originalPosition = BottlePlane[randomBottle].transform.position;
			// Places the item one unit lower on y and half a unit lower on z than the bottle; the
			// coin and booster pickups use the same offset.
			originalPosition.y = originalPosition.y - 1;
			originalPosition.z = originalPosition.z - 0.5f;
			Instantiate(bombObj, originalPosition, Quaternion.Euler(90, 180, 0));
		}
	}

	public virtual void CreateFiftyCoins()
	{
		int randomBottle = Random.Range(0, maxBottle);
		Vector3 originalPosition = BottlePlane[randomBottle].transform.position;
		originalPosition.y = originalPosition.y - 1;
		originalPosition.z = originalPosition.z - 0.5f;
		Instantiate(fiftyCoins, originalPosition, Quaternion.Euler(90, 180, 0));
	}

	public virtual void CreateTwoHundredCoins()
	{
		int randomBottle = Random.Range(0, maxBottle);
		Vector3 originalPosition = BottlePlane[randomBottle].transform.position;
		originalPosition.y = originalPosition.y - 1;
		originalPosition.z = originalPosition.z - 0.5f;
		Instantiate(twoHundredCoins, originalPosition, Quaternion.Euler(90, 180, 0));
	}

	public virtual void CreateFiveHundredCoins()
	{
		int randomBottle = Random.Range(0, maxBottle);
		Vector3 originalPosition = BottlePlane[randomBottle].transform.position;
		originalPosition.y = originalPosition.y - 1;
		originalPosition.z = originalPosition.z - 0.5f;
		Instantiate(fiveHundredCoins, originalPosition, Quaternion.Euler(90, 180, 0));
	}

	public virtual void CreateScoreBooster()
	{
		int randomBottle = Random.Range(0, maxBottle);
		Vector3 originalPosition = BottlePlane[randomBottle].transform.position;
		originalPosition.y = originalPosition.y - 1;
		originalPosition.z = originalPosition.z - 0.5f;
		Instantiate(scoreBooster, originalPosition, Quaternion.Euler(90, 180, 0));
	}

	public virtual IEnumerator GotHit(int pos)
	{
		// Swaps the slot to the broken texture of the same pattern and gives the break animation
		// prefab the matching material before spawning it.
		BootleHits[pos] = true;
		BottlePlane[pos].renderer.material.mainTexture = BrokenBottels[BootlePattern[pos]];
		BrokeAnimation.renderer.material = BrokenBottelsAnimation[BootlePattern[pos]];

		HitCount += 1;

		// Each break pays 10 currency in ClassicEasy, ClassicMedium and WindEasy, 20 in
		// ClassicHard and WindMedium, and 25 in WindHard.
		if (Application.loadedLevelName == "ClassicEasy" || Application.loadedLevelName == "ClassicMedium" || Application.loadedLevelName == "WindEasy")
			totalBottles += 10;

		if (Application.loadedLevelName == "ClassicHard" || Application.loadedLevelName == "WindMedium")
			totalBottles += 20;

		if (Application.loadedLevelName == "WindHard")
			totalBottles += 25;

		PlayerPrefs.SetInt("TotalBottles", totalBottles);
		
		Instantiate(BrokeAnimation, BottlePlane[pos].transform.position, Quaternion.identity);

		// In a bonus stage the slot refills after half a second, which is why Update skips the
		// full refill there.
		if (isBonus)
		{
			yield return new WaitForSeconds(0.5f);
			BootlePattern[pos] = Random.Range(0, Bottels.Length);
			BootleHits[pos] = false;
			BottlePlane[pos].renderer.material.mainTexture = Bottels[BootlePattern[pos]];
			((BottleColider)BottlePlane[pos].GetComponent(typeof(BottleColider))).isBroken = false;
		}
	}
	
	
	public virtual void ContinueHit()
	{
		// In ClassicMedium without a boost, two hits in a row take the multiplier from 1 to 3 to
		// 5.
		IncrementScore += addScore;
		PlayerPrefs.SetInt("IncrementScore", IncrementScore);
	}
	
	public virtual void MissHit()
	{
		IncrementScore = 1;
		PlayerPrefs.SetInt("IncrementScore", IncrementScore);
	}

	// Update is called once per frame
	public virtual void Update ()
	{
		// Each frame, bottle 0 slides right and bottle 1 slides left by moveHardSpeed, and each
		// wraps to the other end of the 2.7058 to 8.5821 range.
		if(Application.loadedLevelName == "ClassicHard" || Application.loadedLevelName == "WindHard")
		{
			if(BottlePlane[0].transform.position.x < 8.5821f)
			{
				var tempPosition = BottlePlane[0].transform.position;
				tempPosition.x = BottlePlane[0].transform.position.x + moveHardSpeed;
				BottlePlane[0].transform.position = tempPosition;
			}
			
			if(BottlePlane[1].transform.position.x > 2.7058f)
			{
				var tempPosition = BottlePlane[1].transform.position;
				tempPosition.x = BottlePlane[1].transform.position.x - moveHardSpeed;
				BottlePlane[1].transform.position = tempPosition;
			}
			
			if(BottlePlane[0].transform.position.x > 8.5821f)
			{
				var tempPosition = BottlePlane[0].transform.position;
				tempPosition.x = 2.7058f;
				BottlePlane[0].transform.position = tempPosition;
			}
			
			if(BottlePlane[1].transform.position.x < 2.7058f)
			{
				var tempPosition = BottlePlane[1].transform.position;
				tempPosition.x = 8.5821f;
				BottlePlane[1].transform.position = tempPosition;
			}
		}


		if (Input.GetKey (KeyCode.Escape))
		{
			pauseGame();
		}

		// The timer runs only after the first release and while not paused; Time.deltaTime is also
		// zero while timeScale is 0.
		if (gameStart)
		{		
			if (!ispause)
			{	
				timer -= Time.deltaTime;
				timeLeft = Mathf.FloorToInt(timer);
			}
		}
		if (Input.GetButtonDown("Fire1"))
		{
			Ray ray;
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Only a press that lands on a spawned stone arms the throw, though the press point is
			// recorded either way.
			if(Physics.Raycast(ray, out hit, Mathf.Infinity)) 
			{
				if(hit.collider.gameObject.name == "Player(Clone)")
				{
					CurrentPlayer = hit.collider.gameObject;
					touched = true;
				}
			}
			touchStart = Input.mousePosition;
		}
		if (Input.GetButtonUp("Fire1"))
		{
			// Releases are ignored once time is up or a bomb has hit.
			if (!istimeup)
			{
				touchEnd = Input.mousePosition;
				DoInput();
			}
		}
		// HitCount is reset right away, so the refill coroutine starts once per full set.
		if (HitCount == maxBottle)
		{
			if (!isBonus)
			{
				HitCount = 0;
				StartCoroutine(AllNewBottle());
			}
		}

		// Once five bottles are broken in a normal stage, any shield found by its clone name is
		// removed.
		if(HitCount == 5 && !isBonus)
		{
			GameObject tempShield = GameObject.Find("Shield(Clone)");
			
			if(tempShield != null)
				Destroy(tempShield);
		}

		if(isShield)
		{
			if(Time.time - lastShieldTime > shieldInterval && !istimeup)
			{
				// After the first spawn, later waits are 15 to 29 whole seconds, since the integer
				// Random.Range excludes its upper bound.
				shieldInterval = Random.Range(15, 30);
				CreateShield();
				lastShieldTime = Time.time;
			}
		}

		if(isBomb)
		{
			if(Time.time - lastBombTime > BombInterval && !istimeup)
			{
				BombInterval = Random.Range(15, 30);
				CreateBomb();
				lastBombTime = Time.time;
			}
		}

		if(isPowerUp)
		{
			if(whichPowerUp == 1)
			{
				if(Time.time - lastPowerUpTime > PowerUpInterval && !istimeup)
				{
					PowerUpInterval = Random.Range(15, 30);
					CreateFiftyCoins();
					lastPowerUpTime = Time.time;
				}
			}

			if(whichPowerUp == 2)
			{
				if(Time.time - lastPowerUpTime > PowerUpInterval && !istimeup)
				{
					PowerUpInterval = Random.Range(15, 30);
					CreateTwoHundredCoins();
					lastPowerUpTime = Time.time;
				}
			}

			if(whichPowerUp == 3)
			{
				if(Time.time - lastPowerUpTime > PowerUpInterval && !istimeup)
				{
					PowerUpInterval = Random.Range(15, 30);
					CreateFiveHundredCoins();
					lastPowerUpTime = Time.time;
				}
			}

			if(whichPowerUp == 4)
			{
				if(Time.time - lastPowerUpTime > PowerUpInterval && !istimeup)
				{
					PowerUpInterval = Random.Range(15, 30);
					CreateScoreBooster();
					lastPowerUpTime = Time.time;
				}
			}
		}
	}

	public virtual IEnumerator AllNewBottle()
	{
		// Waits a second, shows stars and plays a sound at bottle 1, waits another second, then
		// moves the bottles and refills every slot.
		yield return new WaitForSeconds(1);
		Instantiate(stars, BottlePlane[1].transform.position, Quaternion.identity);
		audio.PlayOneShot(starSound);
		yield return new WaitForSeconds(1);

		if(Application.loadedLevelName == "ClassicMedium" || Application.loadedLevelName == "WindMedium")
		{
			var tempPosition = BottlePlane[0].transform.position;
			// Medium scenes scatter three bottles across the whole range, so BottlePlane needs at
			// least three entries there.
			tempPosition.x = Random.Range(2.7058f, 8.5821f);
			BottlePlane[0].transform.position = tempPosition;
			
			var tempPosition2 = BottlePlane[1].transform.position;
			tempPosition2.x = Random.Range(2.7058f, 8.5821f);
			BottlePlane[1].transform.position = tempPosition2;
			
			var tempPosition3 = BottlePlane[2].transform.position;
			tempPosition3.x = Random.Range(2.7058f, 8.5821f);
			BottlePlane[2].transform.position = tempPosition3;
		}
		
		if(Application.loadedLevelName == "ClassicHard" || Application.loadedLevelName == "WindHard")
		{
			var tempPosition = BottlePlane[0].transform.position;
			// Hard scenes place bottle 0 in the left part and bottle 1 in the right part of the
			// range before they start sliding again.
			tempPosition.x = Random.Range(2.7058f, 5.644f);
			BottlePlane[0].transform.position = tempPosition;
			
			var tempPosition2 = BottlePlane[1].transform.position;
			tempPosition2.x = Random.Range(5.644f, 8.5821f);
			BottlePlane[1].transform.position = tempPosition2;
		}

		for (int x = 0; x < maxBottle; x++)
		{
			BootlePattern[x] = Random.Range(0, Bottels.Length);
			BootleHits[x] = false;
			BottlePlane[x].renderer.material.mainTexture = Bottels[BootlePattern[x]];
			((BottleColider)BottlePlane[x].GetComponent(typeof(BottleColider))).isBroken = false;
		}
	}
	
	public virtual void DoInput ()
	{
		if (touched == true)
		{
				touched = false;
				Vector3 worldTouchStart = new Vector3();
				Vector3 worldTouchEnd= new Vector3();
				// Both screen points are projected at slightly different depths before they are
				// subtracted.
				touchStart.z = Camera.main.nearClipPlane - 0.1f;
				touchEnd.z = Camera.main.nearClipPlane - 0.08f;
				worldTouchStart = Camera.main.ScreenToWorldPoint(touchStart);
				worldTouchEnd = Camera.main.ScreenToWorldPoint(touchEnd);
				// Only the x part of the drag is kept and z is fixed at 0.2, so a 0.5-unit
				// sideways drag with stoneSpeed 50 gives an impulse of (25, 0, 10).
				Vector3 correction = (worldTouchEnd - worldTouchStart);
				correction.y = 0;
				correction.z = 0.2f;
				CurrentPlayer.rigidbody.AddForce(correction * stoneSpeed, ForceMode.Impulse);
				CurrentPlayer.rigidbody.AddTorque(10000,0,0);
				// Queues the next stone for LateUpdate instead of spawning it during the throw.
				CreatePlayer();

				if (Application.loadedLevelName == "WindEasy" || Application.loadedLevelName == "WindMedium" || Application.loadedLevelName == "WindHard")
				{
					// With IsRandomWindValue set, each throw rerolls the wind: a side roll of 1 to
					// 4 out of 1 to 9 blows from the right with a negative value, and 5 to 9 blows
					// from the left.
					if (PlayerPrefs.GetInt("IsRandomWindValue") == 1)
					{
						float tempWindValue = Random.Range(0f, windMaxSpeed);
						int side = Random.Range(1, 10);

						if (side < 5)
						{
							windFromLeft.SetActive(false);
							windFromRight.SetActive(true);
							tempWindValue *= -1;
						}
						
						if (side >= 5)
						{
							windFromLeft.SetActive(true);
							windFromRight.SetActive(false);
							tempWindValue *= 1;
						}
						
						PlayerPrefs.SetFloat("WindValue", tempWindValue);
					}
				}
		}
		// The first release starts the clock, whether or not a stone was thrown.
		if (!gameStart)
		{
			gameStart = true;//game started
			endTime = Time.realtimeSinceStartup + timelimit;
		}
	}

	public virtual void CreatePlayer ()
	{
		ForceAdded = true;
	}
	
	public virtual void LateUpdate ()
	{
		// Spawning here runs after this frame's Update, and clearing the flag first keeps it to
		// one stone per throw.
		if (ForceAdded)
		{
			ForceAdded = false;
			Instantiate(this.Player, SpwanPoint.position, Quaternion.identity);
		}
	}
	// Main function
	public virtual void Main()
	{}
}
