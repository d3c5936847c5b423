/*
 * Skill button that stays greyed out until the hero's intelligence reaches intUnlock, then runs a
 * cooldown after each click. The remaining cooldown is saved to PlayerPrefs per skill, so it
 * carries over to the next load, and -42 marks that no cooldown is running.
 */
using UnityEngine;

public class SkillButtonBehaviour : MonoBehaviour
{
	public int intUnlock;
	public string skillName;
	public string skillEvent = string.Empty;
	public GameObject text;

	private GameObject _hero;

	private float _currentCooldown;

	private bool _unlocked;

	// Use this for initialization
	void Start ()
	{
		// A saved cooldown resumes counting down in Update, and the unlock waits until it expires.
		if (PlayerPrefs.HasKey ("hero." + skillName + "cooldown")) {
			_currentCooldown = PlayerPrefs.GetFloat ("hero." + skillName + "cooldown");
		} else {
			_currentCooldown = -42;
		}

		_hero = GameObject.Find ("Hero");

		text.SetActive (true);
		GetComponent<UISprite> ().color = new Color (.35f, .35f, .35f, 1);
		text.GetComponent<UILabel> ().text = intUnlock.ToString () + " Int\nto unlock";

		// Re-checks the unlock whenever the hero's stats change.
		EventsManager.Register ("herostatsupdated", () => {
			CheckUnlock ();
		});

		CheckUnlock ();
	}

	void CheckUnlock ()
	{
		if (_hero.GetComponent<HeroStats> ().GetStat (HeroStats.Stats.INTELLIGENCE) >= intUnlock
			&& _currentCooldown <= -42) {
			Unlock ();
		}
	}

	void Unlock ()
	{
		GetComponent<UISprite> ().color = new Color (1, 1, 1, 1);
		text.SetActive (false);
		_unlocked = true;
	}

	// Update is called once per frame
	void Update ()
	{
		if (_currentCooldown <= -42) {
			return;
		}

		_currentCooldown -= Time.deltaTime;
		// Reaching zero sets the sentinel and unlocks: 0.01 left minus a 0.02 frame gives -0.01,
		// which then becomes -42.
		if (_currentCooldown <= 0) {
			_currentCooldown = -42;
			Unlock ();
		}
		if (_currentCooldown >= 0) {
			text.GetComponent<UILabel>().text = ((int)_currentCooldown).ToString();
		}
		PlayerPrefs.SetFloat ("hero." + skillName + "cooldown", _currentCooldown);

	}

	void OnClick ()
	{
		if (!_unlocked) {
			return;
		}
		_unlocked = false;
		GetComponent<UISprite> ().color = new Color (.35f, .35f, .35f, 1);
		// The cooldown length is read from the hero's advanced stat named skillName + "_cooldown".
		_currentCooldown = _hero.GetComponent<HeroAdvancedStats> ().GetAdvancedStats (skillName + "_cooldown");
		text.GetComponent<UILabel> ().text = ((int)_currentCooldown).ToString ();
		text.SetActive (true);
		EventsManager.Trigger (skillEvent);
	}
}
