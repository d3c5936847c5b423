/*
 * Runs three one-time tutorials: attack, hero stats and hero upgrade. Each one is flagged as done
 * in PlayerPrefs. While no tutorial is showing, Update checks them in that order. A tutorial that
 * starts pauses time and stores a callback, which the "tutorial.button" event runs to finish it,
 * resume time and set its flag. Once all three flags are 1, the whole tutorial is switched off.
 */
using UnityEngine;
using System;

public class TutorialManager : MonoBehaviour
{
	public GameObject Hero;
	public GameObject AttackTutorial;
	public GameObject HeroStatsTutorial;
	public GameObject HeroUpgradeTutorial;
	private bool tutorial = false;
	private Action tutorialCallback;

	// Use this for initialization
	void Start ()
	{
		// Turns the tutorial on when the key is absent.
		if (!PlayerPrefs.HasKey ("game.enableTutorial")) {
			PlayerPrefs.SetInt ("game.enableTutorial", 1);
		}

		EventsManager.Register ("tutorial.button", () => {
			if (!tutorial || tutorialCallback == null) { return; }
			tutorialCallback ();
		});

		// Opening the gold or soul menu directly counts as completing the stats or upgrade
		// tutorial.
		EventsManager.Register<string> ("openMenu", (name) => {
			print (name);
			if (name == "GoldMenu") {
				PlayerPrefs.SetInt ("game.tutorial.stats", 1);
			}
			if (name == "SoulMenu") {
				PlayerPrefs.SetInt ("game.tutorial.upgrade", 1);
			}
		});
	}

	// Update is called once per frame
	void Update ()
	{
		if (PlayerPrefs.GetInt ("game.enableTutorial") == 0) { return; }
		CheckEndOfTutorial ();
		// Only one tutorial shows at a time; the later checks re-test the flag because an earlier
		// check in this frame may have just started one.
		if (tutorial) { return; }
		if (!PlayerPrefs.HasKey ("game.tutorial.attack") || PlayerPrefs.GetInt ("game.tutorial.attack") == 0) {
			CheckAttackTutorial ();
		}
		if (!tutorial && (!PlayerPrefs.HasKey ("game.tutorial.stats") || PlayerPrefs.GetInt ("game.tutorial.stats") == 0)) {
			CheckHeroStatsTutorial ();
		}
		if (!tutorial && (!PlayerPrefs.HasKey ("game.tutorial.upgrade") || PlayerPrefs.GetInt ("game.tutorial.upgrade") == 0)) {
			CheckHeroUpgradeTutorial ();
		}
	}

	void CheckEndOfTutorial ()
	{
		if (PlayerPrefs.GetInt ("game.tutorial.attack") == 1
			&& PlayerPrefs.GetInt ("game.tutorial.stats") == 1
			&& PlayerPrefs.GetInt ("game.tutorial.upgrade") == 1) {
			PlayerPrefs.SetInt ("game.enableTutorial", 0);
		}
	}

	void CheckAttackTutorial ()
	{
		int dir = Hero.GetComponent<HeroController> ().InRangeNoDirection ();
		// A result of 0 skips the tutorial; 1 hides the Left child and later fires attackright,
		// and any other value hides Right and fires attackleft.
		if (dir == 0) {
			return;
		}
		EventsManager.Trigger ("startAttackTutorial");
		tutorial = true;
		AttackTutorial.SetActive (true);
		if (dir == 1) {
			AttackTutorial.transform.FindChild ("Left").gameObject.SetActive (false);
		} else {
			AttackTutorial.transform.FindChild ("Right").gameObject.SetActive (false);
		}
		// A time scale of 0 freezes time-scaled movement until the callback sets it back to 1.
		Time.timeScale = 0;
		print ("pause attack tutorial");
		tutorialCallback = () => {
			if (dir == 1) {
				EventsManager.Trigger ("attackright");
			} else {
				EventsManager.Trigger ("attackleft");
			}
			AttackTutorial.SetActive (false);
			PlayerPrefs.SetInt ("game.tutorial.attack", 1);
			EventsManager.Trigger ("endAttackTutorial");
			Time.timeScale = 1.0f;
			tutorial = false;
			tutorialCallback = null;
		};
	}

	void CheckHeroStatsTutorial ()
	{
		// Starts only once gold reaches 10.
		if (GameContext.gold < 10) {
			return;
		}
		tutorial = true;
		HeroStatsTutorial.SetActive (true);
		Time.timeScale = 0;
		print ("pause hero stats tutorial");
		EventsManager.Trigger ("startHeroStatsTutorial");
		tutorialCallback = () => {
			Time.timeScale = 1.0f;
			GameObject.Find ("GoldMenuButton").GetComponent<ShowMenu> ().OnClick ();
			HeroStatsTutorial.SetActive (false);
			PlayerPrefs.SetInt ("game.tutorial.stats", 1);
			EventsManager.Trigger ("endHeroStatsTutorial");
			tutorial = false;
			tutorialCallback = null;
		};
	}

	void CheckHeroUpgradeTutorial ()
	{
		// Starts once soul reaches 5; unlike the other two tutorials, this one fires no start or
		// end events.
		if (GameContext.soul < 5) {
			return;
		}
		tutorial = true;
		HeroUpgradeTutorial.SetActive (true);
		Time.timeScale = 0;
		tutorialCallback = () => {
			Time.timeScale = 1.0f;
			GameObject.Find ("SoulMenuButton").GetComponent<ShowMenu> ().OnClick ();
			HeroUpgradeTutorial.SetActive (false);
			PlayerPrefs.SetInt ("game.tutorial.upgrade", 1);
			tutorial = false;
			tutorialCallback = null;
		};
	}
}
