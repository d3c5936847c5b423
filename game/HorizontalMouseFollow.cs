using UnityEngine;

public class HorizontalMouseFollow : MonoBehaviour
{

	private bool _touched;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A press anywhere on screen starts following, not only a press on this object.
		if (Input.GetMouseButtonDown (0)) {
			_touched = true;
		}
		if (Input.GetMouseButtonUp (0)) {
			_touched = false;
		}
		if (_touched) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Distance 0 is the ray origin; only x follows the cursor.
			Vector3 point = ray.GetPoint(0);
			transform.position = new Vector3(point.x, transform.position.y, transform.position.z);
		}
	}
}
