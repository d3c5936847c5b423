/*
 * Drags the object with the mouse: on press it stores its distance from the camera, and while held
 * it follows the mouse ray at that distance, keeping its own z.
 */
using UnityEngine;

public class DragAndDrop : MonoBehaviour
{
	private bool selected;
	private float distance;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (selected) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			Vector3 point = ray.GetPoint(distance);
			transform.position = new Vector3(point.x, point.y, transform.position.z);
		}
	}

	private void OnMouseDown()
	{
		distance = Vector3.Distance (transform.position, Camera.main.transform.position);
		selected = true;
	}
	
	private void OnMouseUp()
	{
		selected = false;
	}
}
