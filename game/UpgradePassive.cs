/*
 * Button that buys the next level of a hero passive with soul. It shows the cost through an
 * UpdateCost label and disables itself when soul is short or the passive is unknown. Clicking
 * upgrades the passive and sends "SoulUpdate" with the negative cost, which also refreshes each
 * registered button of this kind.
 */
using UnityEngine;

public class UpgradePassive : MonoBehaviour
{
	public string passiveName;
	public GameObject costObject;

	GameObject _hero;
	GameContext _context;
	UpdateCost _costComponent;
	bool _init;

	// Use this for initialization
	void Start ()
	{
		_init = true;
		_hero = GameObject.Find ("Hero");
		_costComponent = costObject.GetComponent<UpdateCost> ();
		EventsManager.Register <int> ("SoulUpdate", (value) => {
			UpdateButton ();
		});
		UpdateButton ();
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnEnable()
	{
		// _init stops OnEnable, which Unity can call before Start, from using _hero before Start
		// has looked it up.
		if (_init) {
			UpdateButton ();
		}
	}

	void OnDisable()
	{
		gameObject.GetComponent<UIButton>().isEnabled = true;
	}

	int GetCost()
	{
		// The cost is 10 × 1.5^(level − 1), truncated: level 1 gives 10 and level 3 gives 22.
		return (int)(10 * Mathf.Pow(1.5f, _hero.GetComponent<HeroPassives>().passives[passiveName] - 1));
	}

	void UpdateButton()
	{
		if (_hero.GetComponent<HeroPassives>().passives.ContainsKey(passiveName)) {
			_costComponent.ChangeCost (GetCost());
		}
		else {
			_costComponent.ChangeCost (-1);
		}
		
		int c = _costComponent.cost;
		if (GameContext.soul < c || c == -1) {
			gameObject.GetComponent<UIButton>().isEnabled = false;
		}
		else {
			gameObject.GetComponent<UIButton>().isEnabled = true;
		}
	}

	void OnClick ()
	{
		int c = _costComponent.cost;
		if (GameContext.soul < c) { return; }
		EventsManager.Trigger ("upgradePassive", passiveName);

		_hero.GetComponent <HeroPassives> ().UpgradePassive (passiveName);
		_costComponent.ChangeCost(_hero.GetComponent <HeroPassives> ().passives[passiveName] * 10);

		EventsManager.Trigger ("SoulUpdate", -c);
	}
}
