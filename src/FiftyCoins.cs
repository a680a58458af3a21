using UnityEngine;


[System.Serializable]
public class FiftyCoins : MonoBehaviour {
	
	private float life;
	private float BirthTime;
	public GameObject coinAnimation;
	
	// Use this for initialization
	public void Start () {
		life = Random.Range(2, 8);
		BirthTime = Time.time;
	}
	
	// Update is called once per frame
	public void Update () {

		//if he is not bigger than this, go left. collision with the player is on the player script with onTriggerEnder and a Message
		if(this.gameObject.transform.position.x <= 8.5821f)
			{
				// Drifts left 0.02 units per frame. Pickup collision is handled through the player
				// script and a message.
				this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x - 0.02f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
			}
		
		if(this.gameObject.transform.position.x < 2.7058f){
				// Wraps from 2.7058 back to 8.5821 so the coin keeps circling until it expires.
				this.gameObject.transform.position = new Vector3(8.5821f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
			}
		
		
		//Spawn and despawn alimits for collectables
		if(Time.time - BirthTime > life){
			// life is a whole number of seconds from 2 to 7, set in Start.
			Destroy(this.gameObject);
		
		}
	}
	
	//Is in this script but is broken up on a Message on the player script
	public void OnTriggerEnter(Collider other) {
		// The camera script grants the reward for the "FiftyCoins" message. The effect spawns
		// before Destroy so it outlives the coin.
		Camera.main.SendMessage("FiftyCoins");
		Instantiate(coinAnimation, transform.position, Quaternion.identity);
		Destroy(this.gameObject);
	}
}
