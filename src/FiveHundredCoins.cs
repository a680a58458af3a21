using UnityEngine;

[System.Serializable]
public class FiveHundredCoins : MonoBehaviour {
	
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
				// Same path as the fifty coin: 0.02 units left per frame while x <= 8.5821.
				this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x - 0.02f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
			}
		
		if(this.gameObject.transform.position.x < 2.7058f){
				// Wraps back to the right end at 8.5821 once past 2.7058.
				this.gameObject.transform.position = new Vector3(8.5821f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
			}
		
		
		//Spawn and despawn alimits for collectables
		if(Time.time - BirthTime > life){
			// Despawns after 2 to 7 whole seconds, whether collected or not.
			Destroy(this.gameObject);
		
		}
		
	}
	
	//Is in this script but is broken up on a Message on the player script
	public void OnTriggerEnter(Collider other) {
		// The reward is resolved by name on the camera's script. The effect spawns before this
		// object is destroyed.
		Camera.main.SendMessage("FiveHundredCoins");
		Instantiate(coinAnimation, transform.position, Quaternion.identity);
		Destroy(this.gameObject);
	}
}
