using UnityEngine;

public class FlipCar : MonoBehaviour {


	private CarGameplay gamePlay;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision){
		Debug.Log(collision.gameObject.name);
		if(collision.gameObject.tag == "ground"){
			Debug.Log("collision");
		}
	}
}
