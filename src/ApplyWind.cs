using UnityEngine;

[System.Serializable]
public class ApplyWind : MonoBehaviour {

	public GameObject enemy;
	private ApplyWind script;
	private float windValue;
	private float windMultiplier;
	
	// Use this for initialization
	public void Start () {
		//Makes sure the wind script is not on a game mode where it is not used.
		if(Application.loadedLevelName == "ClassicEasy" || Application.loadedLevelName == "ClassicMedium" || Application.loadedLevelName == "ClassicHard")
	{		
		// Classic levels have no wind, so this component turns itself off and Update stops
		// running. Start still finishes the reads below.
		script = (ApplyWind)GetComponent(typeof(ApplyWind));
		script.enabled = false;
	}
		//Initialize/set enemy to its gameObject
		enemy = this.gameObject;
		//Wind multiplier is set getting the player prefs if it is not set yet it sets it to 5
		windMultiplier = PlayerPrefs.GetFloat ("WindMultiplier",5);
		//Set a player pref that is previouslly set
		windValue = PlayerPrefs.GetFloat ("WindValue");
	}
	
	// Update is called once per frame
	public void Update () {
		//Checks if the enemy is allowed to have force applied to it.
		if(enemy != null){
		// Force is only pushed while the object is beyond z = -4.
		if(enemy.transform.position.z > -4)
		//Wind is applied only on the x axis for everything. So it only goes right and left.
		enemy.rigidbody.AddForce(windValue*windMultiplier,0,0);
		}
		
	}
}
