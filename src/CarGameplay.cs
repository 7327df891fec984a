using UnityEngine;

public class CarGameplay : MonoBehaviour {

	// the level's targets (parking bays, enemy cars) still to be done
	public int Targets;
	// the player car's models car1..car4
	public GameObject[] Cars;

	// Use this for initialization
	void Start () {
		// only the model picked on the vehicle screen is shown
		for(int i=0;i<Cars.Length;i++)
		{
			Cars[i].SetActive(Cars[i].name==PlayerPrefs.GetString("Carname"));
		}
	}

	public void enemyDown()
	{
		Targets--;
	}

	public void LeveComplete()
	{
		if(Targets>0)
		{
			return;
		}
		// the scene is named LevelN, N being the level's number
		int level = int.Parse(Application.loadedLevelName.Substring(5));
		if(level>PlayerPrefs.GetInt("LevelCompleted"))
		{
			PlayerPrefs.SetInt("LevelCompleted",level);
		}
		Application.LoadLevel("LevelSelect");
	}
}
