using UnityEngine;

public class ChangeRotaion : MonoBehaviour {

	//changeTime in seconds
	public float timer;
	//start hold time so we wont be changing during it
	public float holdTime;
	//an array of rotations
	public float[] rotation;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	//if there is hold time above zero then hold the last position
		if(holdTime > 0){
			holdTime -= Time.deltaTime;
		}
		else{
		//if its not time to change then pick a spot in the array 
			int i = Mathf.FloorToInt(Time.time /timer);
			i %= rotation.Length;
			//change
			gameObject.transform.eulerAngles = new Vector3(0, rotation[i], 0);
			
			
		}
	}
}
