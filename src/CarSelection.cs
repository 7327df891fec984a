/*
 * Runs the car selection screen. The static carNumber, 1 to 4 and read from the saved PlayerCar
 * pref, picks one of four camera x positions, and the two arrow buttons step it down or up. Each
 * frame changeStat saves the choice and a car name to PlayerPrefs, disables the arrow at either
 * end, and eases the camera toward the chosen spot.
 */
using UnityEngine;

public class CarSelection : MonoBehaviour {
	private GameObject carButton1;
	private GameObject carButton2;
	public GameObject _Camera;
	private float posY,posZ;
	private Vector3 newPosition;
	public float smooth;

	private GameObject bus;

	public static string player_car;

	public static int carNumber;//find the current selected car numbe

	void Awake(){
	}

	// Use this for initialization
	void Start () 
	{	

		// Only x differs between cars, so the camera's starting y and z are kept for every target
		// position.
		posY = _Camera.transform.position.y;
		posZ = _Camera.transform.position.z;
		

		MasterAudio.MasterVolumeLevel= PlayerPrefs.GetFloat("SFXvoulme");
		MasterAudio.PlaylistMasterVolume =  PlayerPrefs.GetFloat("Musicvoulme");
		carButton1 = GameObject.Find("CarBttn1");
		carButton2 = GameObject.Find("CarBttn2");
		carNumber = PlayerPrefs.GetInt("PlayerCar", 1);



	}

	void Update()
	{
			changeStat();


	
	}



	void changeStat()

	{	
		Vector3 p1 = new Vector3(38,posY,posZ);
		Vector3 p2 = new Vector3(22,posY,posZ);
		Vector3 p3 = new Vector3(6.5f,posY,posZ);
		Vector3 p4 = new Vector3(-8.5f,posY,posZ);
		if(carNumber==1){
			newPosition=p1;
			carButton1.GetComponent<UIButton>().isEnabled = false;
			carButton2.GetComponent<UIButton>().isEnabled = true;
			PlayerPrefs.SetString("Carname","car1");
			
		}else if(carNumber==2){
			newPosition=p2;
			carButton1.GetComponent<UIButton>().isEnabled = true;
			carButton2.GetComponent<UIButton>().isEnabled = true;
			PlayerPrefs.SetString("Carname","car2");

		}else if(carNumber==3){
			newPosition=p3;
			carButton1.GetComponent<UIButton>().isEnabled = true;
			carButton2.GetComponent<UIButton>().isEnabled = true;
			PlayerPrefs.SetString("Carname","car3");

		}else if(carNumber==4){
			newPosition=p4;
			carButton1.GetComponent<UIButton>().isEnabled = true;
			carButton2.GetComponent<UIButton>().isEnabled = false;	
			PlayerPrefs.SetString("Carname","car4");

		}
		PlayerPrefs.SetInt("PlayerCar",carNumber);
		// Lerp by smooth*deltaTime covers that fraction of the remaining gap each frame, so the
		// camera slows as it nears the target; with smooth 2 at 60 fps it moves about 3% of the
		// gap per frame.
		_Camera.transform.position = Vector3.Lerp(_Camera.transform.position,newPosition,smooth*Time.deltaTime);

	}
	void OnClick()
	{ 
		switch(gameObject.name) {
		case "CarBttn1":
			if(carNumber>1){
				carNumber--;
			}
			MasterAudio.PlaySound("bttn_Click");
			break;
		case "CarBttn2":
			if(carNumber<4){
				carNumber++;
			}
			MasterAudio.PlaySound("bttn_Click");
			break;
		case "Button_Back":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("MainMenu");
			break;
		case "Button_Drive":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("LevelSelect");
			break;
			
		}
	}


}
