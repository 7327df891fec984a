/*
 * Drains this car's health on each hit from a Player-tagged object, and on reaching zero plays a
 * staged defeat: particles, heavier drag and a CarGameplay notice, then a timed level completion
 * and removal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarHit : MonoBehaviour {

	public float CarHealth = 20;
	private float health;
	private CarGameplay parking;
	public GameObject particalobject;
	private bool taskComplete = false;
	
	public TextMesh Health;
	// Use this for initialization
	void Start () {

		health = CarHealth;
		parking = (CarGameplay)FindObjectOfType(typeof(CarGameplay));

	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Player"){
			health-=collision.relativeVelocity.magnitude*1.2f;
			if(health<0){
				health = 0;
			}	
			// taskComplete lets the defeat sequence run once, and later hits leave health clamped
			// at zero without repeating it.
			if(health == 0 && taskComplete == false){
				StartCoroutine(GameComplete());
				particalobject.SetActive(true);
				rigidbody.drag=2;
				parking.enemyDown();
				taskComplete = true;
			}
		}
	}

	IEnumerator GameComplete() {
		yield return new WaitForSeconds(2f);
		rigidbody.drag=4;
		yield return new WaitForSeconds(1);
		parking.LeveComplete();
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
	}
}
