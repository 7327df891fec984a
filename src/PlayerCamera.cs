/*
 * Acts as a third-person camera that eases its yaw and height toward the target's each frame, then
 * sits distance units behind along the eased heading and looks at the target.
 */
using UnityEngine;

[AddComponentMenu("Camera/3RDPerson Camera")]
public class PlayerCamera : MonoBehaviour {
	
	public Transform target;
	public float distance = 15f;
	public float height = 5.0f;
	public float heightDamping = 3.0f;
	public float rotationDamping = 3.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(target) {
		  float wantedRotationAngle = target.eulerAngles.y;
		  float wantedHeight = target.position.y + height;
		  
		  float currentRotationAngle = transform.eulerAngles.y;
		  float currentHeight = transform.position.y;
		  
		  currentRotationAngle = Mathf.LerpAngle(currentRotationAngle , wantedRotationAngle , rotationDamping * Time.deltaTime);
		  
		  currentHeight = Mathf.Lerp(currentHeight , wantedHeight , heightDamping * Time.deltaTime);
		  
		  Quaternion currentRotation = Quaternion.Euler(0 , currentRotationAngle , 0);
		  
		  Vector3 tempPosition = target.position;
		  // Moving back along the rotated forward vector puts the camera behind the target; with
		  // distance 15 and yaw 0 it sits 15 units toward -z.
		  tempPosition -= currentRotation * Vector3.forward * distance;
		  tempPosition.y = currentHeight;
		  transform.position = tempPosition;
		  transform.LookAt(target);
		}
	}
}
