using UnityEngine;

public class EmitEventOnMouseDown : MonoBehaviour
{
	public string eventName = string.Empty;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Needs a collider; events with no listeners are ignored.
	/// </summary>
	void OnMouseDown ()
	{
		EventsManager.Trigger (eventName);
	}
}
