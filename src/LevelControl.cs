/*
 * Enables level-select buttons according to saved progress, and turns a click on a button named
 * Level1 to Level20 into loading the scene of that name. Start reads the "LevelCompleted"
 * PlayerPrefs key once, while OnClick depends only on the name of the GameObject this component
 * sits on.
 */
using UnityEngine;

public class LevelControl : MonoBehaviour {
	
	void Start ()
	{
		// Every button is disabled first, so only the range opened below ends up enabled, whatever
		// state the editor left them in.
		for(int i=0;i<Levels.Length;i++)
		{
			Levels[i].GetComponent<UIButton>().isEnabled=false;
		}
		
		Debug.Log(PlayerPrefs.GetInt("LevelCompleted"));
		// Enables indices 0 through the saved value inclusive, capped by the array length: with
		// LevelCompleted at 2, buttons 0, 1 and 2 open, and with the key absent GetInt returns 0,
		// so only the first opens.
		for(int i=0;i<=PlayerPrefs.GetInt("LevelCompleted") && i<Levels.Length;i++)
		{
			Levels[i].GetComponent<UIButton>().isEnabled=true;
		}
		
	}
	
	void OnClick()
	{
		// Names outside Level1 to Level20 match no case, and the click does nothing.
		switch (this.gameObject.name) 
		{
		  case "Level1":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level1");
			
			break;
			
		case "Level2":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level2");
			break;
		
		case "Level3":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level3");
			break;
		
		case "Level4":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level4");
			break;
			
		case "Level5":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level5");
			break;
			
		case "Level6":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level6");
			break;
			
		case "Level7":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level7");
			break;
			
		case "Level8":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level8");
			break;
			
		case "Level9":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level9");
			break;
			
		case "Level10":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level10");
			break;
			
		case "Level11":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level11");
			break;
			
		case "Level12":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level12");
			break;
			
		case "Level13":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level13");
			break;
			
		case "Level14":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level14");
			break;
			
		case "Level15":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level15");
			break;


		case "Level16":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level16");
			break;
			
		case "Level17":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level17");
			break;
			
		case "Level18":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level18");
			break;
			
		case "Level19":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level19");
			break;
			
		case "Level20":
			MasterAudio.PlaySound("button");
			Application.LoadLevel("Level20");
			break;
		}
	
	}
	
	public GameObject [] Levels;
	public static int LevelCompleted;
}
