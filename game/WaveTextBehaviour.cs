/*
 * Slides the wave name in from x = -3000 whenever "newwave" brings a new name; after the first
 * slide-in, nextStep sends the label out to x = 3000 after a one-second delay if it sits at x = 0.
 */
using UnityEngine;

public class WaveTextBehaviour : MonoBehaviour
{
	string _current_wave = string.Empty;
	bool _first = true;
	// Use this for initialization
	void Start ()
	{
		EventsManager.Register<string> ("newwave", NewWave);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void NewWave(string name)
	{
		if (name == _current_wave) {
			return;
		}
		_current_wave = name;
		GetComponent<UILabel> ().text = name;

		TweenPosition tween = TweenPosition.Begin (gameObject, 1, new Vector3(0, 0, 0));
		tween.from = new Vector3(-3000, 0, 0);
		tween.method = UITweener.Method.EaseOut;


		if (_first) {
			// The finish hook is attached only once, so later waves slide in and stay.
			tween.SetOnFinished (nextStep);
			_first = false;
		}
	}

	public void nextStep()
	{
		if (transform.position.x == 0) {
			ExitScreen();
		}
	}


	public void ExitScreen()
	{
		TweenPosition tween = TweenPosition.Begin (gameObject, 1, new Vector3(3000, 0, 0));
		tween.from = new Vector3(0, 0, 0);
		tween.method = UITweener.Method.EaseIn;
		tween.delay = 1.0f;
	}
}
