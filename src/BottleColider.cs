using UnityEngine;

[System.Serializable]
public class BottleColider : MonoBehaviour {
	public int myPosition;
	public bool isBroken;
	//Breaking bottle sound and bottle hitting sound
	public AudioClip BreakSound;
	public AudioClip HitSound;
	//Floating text for when you hit the bottle
	public TextMesh scorePop;
	public TextMesh yesPop;
	public TextMesh bravoPop;
	public TextMesh awesomePop;
	public TextMesh perfectPop;
	public TextMesh coolPop;
	public TextMesh nicePop;
	//Positions where the floating text will go up after you break the bottle
	public Transform yesPos;
	public Transform bravoPos;
	public Transform awesomePos;
	public Transform perfectPos;
	public Transform coolPos;
	public Transform nicePos;
	//To get the floating text randomly
	private int randomPosition;
	
	// Use this for initialization
	public void Start () {
		isBroken = false;
		
	}
	
	public void OnTriggerEnter(Collider other) {
		
		//Checks if the player hit a bottle that is not broken yet
		if(other.gameObject.name == "Player(Clone)" && !isBroken){
			// Breaks only when the ball is within 0.5 on x of the bottle. With a bottle at x = 3,
			// a ball at 3.4 breaks it, 3.7 plays LeftAnimate and 2.3 plays RightAnimate.
			if(other.transform.position.x >=  transform.position.x - 0.5f && other.transform.position.x <=  transform.position.x + .5f){
				// Set first so later trigger entries on this bottle skip scoring.
				isBroken = true;
				//Breaks the bottle
				//Sound asset
				audio.PlayOneShot(BreakSound);
				//isHit comes from the Player script, this would be used to destroy the ball after it hits the bottle
				((Player)other.GetComponent(typeof(Player))).isHit = true;
				//Calculates score
				Camera.main.SendMessage("GotHit", myPosition);
				
				//Sets how many point for each bottle
				int increment = PlayerPrefs.GetInt("IncrementScore", 1);
				// Text is set on the source before Instantiate so the spawned copy shows this
				// bottle's points.
				scorePop.text = increment.ToString();
				
				//Claculate your score
				int current = PlayerPrefs.GetInt("Score", 0) + increment;
				
				//Floating text
				Instantiate(scorePop, this.transform.position, Quaternion.identity);
				//Updates your stats
				PlayerPrefs.SetInt("Score", current);
				
				//Random text assests to pop after you hit the bottle
				randomPosition = Random.Range(1,8);
				if(randomPosition == 1)
				Instantiate(yesPop, yesPos.position, Quaternion.identity);
				if(randomPosition == 2)
				Instantiate(bravoPop, bravoPos.position, Quaternion.identity);
				if(randomPosition == 3)
				Instantiate(awesomePop, awesomePos.position, Quaternion.identity);
				if(randomPosition == 4)
				Instantiate(perfectPop, perfectPos.position, Quaternion.identity);
				if(randomPosition == 5)
				Instantiate(coolPop, coolPos.position, Quaternion.identity);
				if(randomPosition == 6)
				Instantiate(nicePop, nicePos.position, Quaternion.identity);
				if(randomPosition > 6 && randomPosition < 8)
				Instantiate(perfectPop, nicePos.position, Quaternion.identity);
			} else{
					//Bottle sound you hit the bottle doesn't mean you break it, only part of it lol
				if(other.transform.position.x >= transform.position.x - 0.5f){
					audio.PlayOneShot(HitSound);
					animation.Play("LeftAnimate");
				}else{
					audio.PlayOneShot(HitSound);
					animation.Play("RightAnimate");
				}
			}
		}
	}
}
