/*
 * Keeps a marker facing whichever of two named cameras is enabled, turned only about the vertical
 * axis. It plays its parent's scale and position tweens forward while the player is within 15
 * units of its grandparent, and backward otherwise.
 */
using UnityEngine;
using System.Collections;

public class LookAtObject: MonoBehaviour {
	private GameObject cam1;
	private GameObject cam2;
	private GameObject parent;	
	private GameObject player;
	void Start () {
		parent=transform.parent.parent.gameObject;
		player=GameObject.Find("backoy");
		cam1 =GameObject.Find("Main CameraA");
		cam2=GameObject.Find("Main CameraM");
		
		StartCoroutine(CheckPlayerDistanceRegularly());
	}
	
	// Update is called once per frame
	void Update () {
		if(cam1.GetComponent<Camera>().enabled){
			this.transform.LookAt(cam1.transform);
			
		}else if(cam2.GetComponent<Camera>().enabled){
			this.transform.LookAt(cam2.transform);
		}
		// Zeroing x and z after LookAt keeps the marker upright when the camera is above or below
		// it.
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
		
	}
	
	IEnumerator CheckPlayerDistanceRegularly () {
		float Distance = Vector3.Distance(player.transform.position,parent.transform.position);
		if(Distance<15f){
			transform.parent.gameObject.GetComponent<TweenScale>().enabled = true;
			transform.parent.gameObject.GetComponent<TweenPosition>().enabled = true;
			transform.parent.gameObject.GetComponent<TweenScale>().PlayForward();
			transform.parent.gameObject.GetComponent<TweenPosition>().PlayForward();
			
		}else{
			transform.parent.gameObject.GetComponent<TweenScale>().PlayReverse();
			transform.parent.gameObject.GetComponent<TweenPosition>().PlayReverse();
		}
		
		yield return new WaitForSeconds(0.5f);
		// Starting a new copy after the half-second wait makes the distance check repeat
		// indefinitely.
		StartCoroutine(CheckPlayerDistanceRegularly());
	}
}
