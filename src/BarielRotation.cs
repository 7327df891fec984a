using UnityEngine;

public class BarielRotation : MonoBehaviour {
	private int waitNumber = 40; 

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(waitNumber !=0){
			waitNumber--;
		}
		if(gameObject.transform.rotation.eulerAngles.x>=325 && waitNumber ==0){
			gameObject.transform.Rotate(Vector3.left*10*Time.deltaTime);
		}
	}

}
