using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	// this is the files which we wont to display on the screen when its loading 
	public Texture loadingTexture;

	  private bool loading = true;

	  void Awake() {
		
		//this function use to keep this GameObject persistent, when ever change to another level
		DontDestroyOnLoad(gameObject);
	  }

	void Update() {
		//Application.isLoadingLevel return true, when we load new level using Application.LoadLevel() function
		if(Application.isLoadingLevel) {
		  loading = true;
		} else {
		  loading = false;
		}
	}

	  void OnGUI() {
		if(loading) {
		  GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height) , loadingTexture , ScaleMode.StretchToFill);
		}
	  }

}
