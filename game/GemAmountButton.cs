/*
 * Keeps a UIButton enabled only while GameContext.gem is at least amount, rechecking at start, on
 * each "GemUpdate" event and on re-enable; a click raises "GemUpdate" with the negated amount.
 */
using UnityEngine;

public class GemAmountButton : MonoBehaviour {

	public int amount;
	bool _init = false;

	// Use this for initialization
	void Start () {
		print ("awake");

		EventsManager.Register<int> ("GemUpdate", (value) => {
			print ("event");
			UpdateButton ();
		});

		UpdateButton ();
		_init = true;
	}
	
	void UpdateButton(){
		if (GameContext.gem < amount) {
			print ("disable button");
			gameObject.GetComponent<UIButton> ().isEnabled = false;
		}else{
			print ("enable button");
			gameObject.GetComponent<UIButton> ().isEnabled = true;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
		// OnEnable runs before Start on first activation, so this waits until Start has done the
		// first check.
		if (_init) {
			UpdateButton();
		}
	}

	void OnClick(){
		if (GameContext.gem < amount) {
			return;
		}
		// Sent as a negative value, so amount 5 gives -5.
		EventsManager.Trigger ("GemUpdate", -1 * amount);
	}
}
