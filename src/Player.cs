using UnityEngine;

[System.Serializable]
public class Player : MonoBehaviour {

	//Set by the bottle when this stone breaks it
	public bool isHit;
	
	// Update is called once per frame
	public void Update () {
		//The stone broke a bottle, so the combo goes on
		if(isHit){
			Camera.main.SendMessage("ContinueHit");
			Destroy(this.gameObject);
		}
		//The stone rolled past the bottles without breaking one, so the combo is lost
		else if(this.gameObject.transform.position.z > 1){
			Camera.main.SendMessage("MissHit");
			Destroy(this.gameObject);
		}
	}
}
