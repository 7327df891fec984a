using UnityEngine;

public class ParkingEdgeTrigger : MonoBehaviour {

	// Sets the ParkingTrigger flag of this edge while the player's car touches it.
	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			SetEdge(true);
		}
	}
	public void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			SetEdge(false);
		}
	}

	void SetEdge(bool touching)
	{
		// One script serves the four edges, and the object's name decides the flag.
		switch (gameObject.name)
		{
		case "ParkedoutTopTrigger":
			ParkingTrigger.Isouter_topCollider = touching;
			break;
		case "ParkedoutButtomTrigger":
			ParkingTrigger.Isouter_ButtomCollider = touching;
			break;
		case "ParkedoutLeftTrigger":
			ParkingTrigger.Isouter_LeftCollider = touching;
			break;
		case "ParkedoutRightTrigger":
			ParkingTrigger.Isouter_RightCollider = touching;
			break;
		}
	}
}
