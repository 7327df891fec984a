/*
 * Detects when the player's car rests fully inside a parking bay and reports completion, once, to
 * the CarGameplay found at Start. The trigger callbacks track the inner zone, the four shared
 * static outer flags must all be false, and Update then needs near-zero speed and a forward ray
 * hitting ParkedoutTopTrigger within 10 units.
 */
using UnityEngine;
using System.Collections;

public class ParkingTrigger : MonoBehaviour {
	public static bool Isouter_topCollider;
	public static bool Isouter_ButtomCollider;
	public static bool Isouter_LeftCollider;
	public static bool Isouter_RightCollider;
	public bool IsinnerCollider;
	public GameObject PlayerCar;

	private bool parked;
	private CarGameplay parking;
	// Use this for initialization
	void Start () {
		IsinnerCollider = false;
		Isouter_topCollider = false;
		Isouter_ButtomCollider = false;
		Isouter_LeftCollider = false;
		Isouter_RightCollider = false;
		parking = (CarGameplay)FindObjectOfType (typeof(CarGameplay));
		parked = false;
		 
	}

	// Update is called once per frame
	void Update () {
		if (IsinnerCollider && !Isouter_topCollider && !Isouter_ButtomCollider && !Isouter_LeftCollider && !Isouter_RightCollider) {

			if (PlayerCar.rigidbody.velocity.magnitude < 0.01f) {
				Vector3 fwd = PlayerCar.transform.TransformDirection(Vector3.forward);
				RaycastHit hit;
				if (Physics.Raycast(PlayerCar.transform.position, fwd, out hit, 10.0f)) {
					Debug.Log(hit.collider.gameObject.name);
					// The parked flag stops enemyDown and the coroutine from running again on
					// later frames before the parent is destroyed.
					if(hit.collider.gameObject.name=="ParkedoutTopTrigger" && !parked)
					{
						parked = true;

						
						parking.enemyDown();
						 
						StartCoroutine(GameComplete());
					}
				}
			}

		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			IsinnerCollider = true;
			Debug.Log ("Parked In");

		}
	}
	public void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			IsinnerCollider = false;
			
		}
	}

	IEnumerator GameComplete()
	{

		parking.LeveComplete ();
		yield return new WaitForSeconds(0.5f);
		// Waits half a second after LeveComplete, then destroys the parent, taking this trigger
		// with it.
		Destroy (transform.parent.gameObject);
	}
}
