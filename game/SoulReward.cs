using UnityEngine;

public class SoulReward : MonoBehaviour
{
	private bool _shouldActivate;
	// Use this for initialization
	void Awake ()
	{
		EventsManager.Register<int> ("SoulReward", (soul) => {
			gameObject.GetComponent<UILabel> ().text = "YOU EARNED " + soul.ToString ();
			_shouldActivate = true;
			gameObject.SetActive (true);
		});
	}

	/// <summary>
	/// The label stays hidden on any enable until a "SoulReward" event has shown it.
	/// </summary>
	void OnEnable ()
	{
		if (!_shouldActivate) {
			gameObject.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
