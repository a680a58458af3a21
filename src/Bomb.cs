using UnityEngine;

[System.Serializable]
public class Bomb : MonoBehaviour {
	
	//Setting variables used iaside the script.
	private float life;
	private float BirthTime;
	//Prefabs used in the code below
	public GameObject bombAnimation;
	public AudioClip exploisionSound;
	
	// Use this for initialization
	public void Start () {
		//Sets the respawn time for bombs under shooting failure
		life = Random.Range(2, 8);
		//Start the timer for respawn failure
		BirthTime = Time.time;
	}
	
	// Update is called once per frame
	public void Update () {
		
		//Makes Ivo moves on hard level, of course the movements on this level are faster.
		// For all other levels Ivo was made static, but on hard level makes him go back and forth
		if(Application.loadedLevelName == "ClassicHard" || Application.loadedLevelName == "WindHard")
		{
		//checks if the boss is not past the right side of his path. if he is not he goes left.
		if(this.gameObject.transform.position.x <= 8.5821f)
			{
				// Moves 0.02 units left per frame, not per second, so the speed follows the frame
				// rate.
				this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x - 0.02f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
			}
		
		//if he is past the left side of his path, well then place him back at the right side of the path.
		if(this.gameObject.transform.position.x < 2.7058f){
				// Wrapping below 2.7058 back to 8.5821 makes a loop. The object only moves while x
				// <= 8.5821, so one placed further right stays put.
				this.gameObject.transform.position = new Vector3(8.5821f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
			}
		}
		
		//Checks if the bomb can respawn
		if(Time.time - BirthTime > life){
			// Expires after life seconds even if never hit.
			Destroy(this.gameObject);
		
		}
	}
	
	//This sets what happens when the player hits the bomb with the ball.
	public void OnTriggerEnter(Collider other) {
		// The camera's script receives "BombHit" by name, so renaming either side breaks the link
		// silently.
		Camera.main.SendMessage("BombHit");
		//Explosion Animation
		Instantiate(bombAnimation, transform.position, Quaternion.identity);
		//Exploison Sound
		audio.PlayOneShot(exploisionSound);
		//Gets rid of the player
		Destroy(other.gameObject);
	}
}
