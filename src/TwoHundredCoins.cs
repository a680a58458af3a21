using UnityEngine;

[System.Serializable]
public class TwoHundredCoins : MonoBehaviour {
	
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

		//Same path as the other coins: 0.02 units left per frame while x <= 8.5821
		if(this.gameObject.transform.position.x <= 8.5821f)
			{
				this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x - 0.02f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
			}
		
		//Wraps back to the right end once past 2.7058
		if(this.gameObject.transform.position.x < 2.7058f){
				this.gameObject.transform.position = new Vector3(8.5821f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
			}
		
		//Spawn and despawn alimits for collectables
		if(Time.time - BirthTime > life){
			Destroy(this.gameObject);
		}
	}
	
	//The camera script grants the two hundred coins for the "TwoHundredCoins" message
	public void OnTriggerEnter(Collider other) {
		Camera.main.SendMessage("TwoHundredCoins");
		Instantiate(coinAnimation, transform.position, Quaternion.identity);
		Destroy(this.gameObject);
	}
}
