/*
 * Listens for "spawn_text" with a prefab name, a position and a string, then creates the matching
 * text prefab (or the first one) under TextFactoryContainer, on the container's layer, showing the
 * string in its label.
 */
using UnityEngine;

public class TextFactory : MonoBehaviour
{
	private GameObject _container;
	public GameObject[] textObj;
	// Use this for initialization
	void Start ()
	{
		_container = GameObject.Find ("TextFactoryContainer");
		EventsManager.Register<string, Vector3, string> ("spawn_text", (string name, Vector3 pos, string text) => {
			SpawnText (name, pos, text);
		});
	}

	// Update is called once per frame
	void Update ()
	{
	}

	void SpawnText (string name, Vector3 position, string text)
	{

		GameObject model = textObj [0];
		foreach (GameObject item in textObj) {
			if (item.name == name) {
				model = item;
				break;
			}
		}
	
		GameObject instance;
		instance = Instantiate (model, position, transform.rotation);
		// The container's scale is forced to one and the instance is rescaled after parenting, so
		// labels keep a unit local scale.
		_container.transform.localScale = new Vector3 (1, 1, 1);
		instance.layer = _container.layer;
		instance.transform.parent = _container.transform;
		instance.transform.localScale = new Vector3 (1, 1, 1);
		instance.GetComponent<UILabel> ().text = text;
	}
}
