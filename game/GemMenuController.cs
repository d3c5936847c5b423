using UnityEngine;

public class GemMenuController : MonoBehaviour {

	public GameObject MenuBackground;

	// Use this for initialization
	void Awake () {
		// Each boost stores 600 under its own key; whatever reads these keys is outside this
		// class.
		EventsManager.Register("goldBoost", () => {
			PlayerPrefs.SetFloat("bonus.gold", 600f);
		});

		EventsManager.Register("flameBoost", () => {
			PlayerPrefs.SetFloat("bonus.flame", 600f);
		});

		EventsManager.Register("jumpWaves", () => {
			// load the target level
			GameContext.currentLevel += 5;

			// The level is raised by 5 before "nextLevel" fires, so the next level loads from the
			// new value; then the game resumes and the menu and its background close.
			EventsManager.Trigger("nextLevel");
			EventsManager.Trigger("resume");

			gameObject.SetActive(false);
			MenuBackground.SetActive(false);
		});

		EventsManager.Register("ReviewButton", () => {
			string url = "market://details?id=com.example.statichero";
		   	Application.OpenURL(url); 
			
			// if it is the first time then give the gem
			if (PlayerPrefs.HasKey ("game.review") == false){
				PlayerPrefs.SetInt ("game.review",1); // one since we are going to say true
				EventsManager.Trigger("GemUpdate", 50);
			}
		});

		EventsManager.Register("buySmallPack", () => {
			EventsManager.Trigger("GemUpdate", 100);
		});

		EventsManager.Register("buyLargePack", () => {
			EventsManager.Trigger("GemUpdate", 1000);
		});
	}

	// Update is called once per frame
	void Update () {
	
	}
}
