using UnityEngine;

public class DirectionalMovement : MonoBehaviour
{
	public Vector3 direction;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Moves by direction every frame, regardless of frame time.
		gameObject.transform.position += direction;
	}
}
