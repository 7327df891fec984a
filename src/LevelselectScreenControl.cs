/*
 * Applies saved volume settings and switches between two panels of level buttons, or returns to
 * the VehicleSelect scene, depending on which named button was clicked. Start shows the first
 * panel and disables its tab, so the tab of the visible panel can't be clicked.
 */
using UnityEngine;

public class LevelselectScreenControl : MonoBehaviour {
	
	void Start ()
	{
		MasterAudio.MasterVolumeLevel=PlayerPrefs.GetFloat("SFXvoulme");
		MasterAudio.PlaylistMasterVolume=PlayerPrefs.GetFloat("Musicvoulme");
		// Both tabs are found by exact object name, so renaming either leaves the field null and
		// the GetComponent calls throw.
		LevelMainButton1=GameObject.Find("Frist10Level_Bttn");
		LevelMainButton2=GameObject.Find("Second10Level_Bttn");
		LevelMainButton1.GetComponent<UIButton>().isEnabled=false;
		LevelMainButton2.GetComponent<UIButton>().isEnabled=true;
		First10levelPanel.SetActive(true);
		Second10levelPanel.SetActive(false);
	}
	
	void OnClick()
	{
		switch (this.gameObject.name) 
		{
		   case "Back_Bttn":
		   MasterAudio.PlaySound("button");
		   Application.LoadLevel("VehicleSelect");
		   break;
		
		   case "Drive_Bttn":
		   MasterAudio.PlaySound("button");
			Application.LoadLevel("VehicleSelect");
			break;
			
			case "Frist10Level_Bttn":
			MasterAudio.PlaySound("bttn_Click");
			LevelMainButton1.GetComponent<UIButton>().isEnabled=false;
			LevelMainButton2.GetComponent<UIButton>().isEnabled=true;
			First10levelPanel.SetActive(true);
			Second10levelPanel.SetActive(false);
			break;
			
			// Mirrors the case above: the clicked tab is disabled and its panel shown.
			case "Second10Level_Bttn":
			MasterAudio.PlaySound("bttn_Click");
			LevelMainButton1.GetComponent<UIButton>().isEnabled=true;
			LevelMainButton2.GetComponent<UIButton>().isEnabled=false;
			First10levelPanel.SetActive(false);
			Second10levelPanel.SetActive(true);
			break;
			
		
		}
		
	
	
	}
	
	public GameObject First10levelPanel;
	public GameObject Second10levelPanel;
	GameObject LevelMainButton1;
	GameObject LevelMainButton2;
}
