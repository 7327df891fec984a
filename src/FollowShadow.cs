using UnityEngine;

public class FollowShadow : MonoBehaviour {

	public Transform player;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(player.position.x,0f,player.position.z);
		transform.eulerAngles = new Vector3(0,player.transform.eulerAngles.y,0);
	}
}
