using UnityEngine;

[AddComponentMenu("Camera/3RDPerson Camera")]
public class PlayerCameraATM : MonoBehaviour {

	// The target we are following
	public Transform target;
	GameObject Player_2;
	// The distance in the x-z plane to the target
	public float distance = 15.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	/// <summary>
	/// The damping values are rates per second. Times deltaTime, a value of 3 at 60 fps closes 5%
	/// of the gap each frame.
	/// </summary>
	public float heightDamping = 3.0f;
	public float rotationDamping = 3.0f;
	public bool followVelocity = true;
	public float velocityDamping = 5;
	private Vector3 lastPos = Vector3.zero;
	private Vector3 currentVelocity = Vector3.zero;
	public bool reset = true;
	public static bool changeTransform;
	float wantedRotationAngle;
	void Start()
	{
		changeTransform=false;
	}
	// Update is called once per frame
	void Update () {
	
		if (!target)
			return;
		// This seeds the history from the target, so the first velocity estimate doesn't jump from
		// the origin.
		if (reset)
		{
			lastPos = target.position;
			wantedRotationAngle = target.eulerAngles.y;
			currentVelocity = target.forward * 2;
			reset = false;
			
		}
		// Velocity comes from movement between frames, flattened onto the ground plane.
		Vector3 newVelocity = (target.position - lastPos) / Time.deltaTime;
		newVelocity.y = 0;
		// Below 1 unit per second the heading is kept, so a stopped or creeping car doesn't swing
		// the camera on jitter.
		if (newVelocity.magnitude > 1.0f)
		{
			currentVelocity = Vector3.Lerp(currentVelocity, newVelocity, velocityDamping * Time.deltaTime);
			// Atan2(x, z) gives the yaw of the smoothed travel direction, so moving along +x
			// yields 90 degrees.
			wantedRotationAngle = Mathf.Atan2(currentVelocity.x, currentVelocity.z) * Mathf.Rad2Deg;
		}
		lastPos = target.position;
		if (!followVelocity)
		{
			wantedRotationAngle = target.transform.eulerAngles.y;
		}
		
		
		if (target)
		{
			// Calculate the current rotation angles
			
			float wantedHeight = target.position.y + height;
			
			
			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight =transform.position.y;
			
			// Damp the rotation around the y-axis
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			
			// Damp the height
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			
			// Convert the angle into a rotation
			Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
			
			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			
			Vector3 temp=target.position;
			
			// This stands distance units behind the target along the damped yaw, and y is
			// overwritten below.
			temp -= currentRotation * Vector3.forward * distance;
			
			
			// Set the height of the camera
			
			temp.y = currentHeight;
			transform.position=temp;
			// Always look at the target
			transform.LookAt (target);
		}
		
	}
}
