using UnityEngine;

public class Bounce : MonoBehaviour
{
	public Vector3 bounceVector;
	public float gravityCoef;
	private Vector3 _velocity;
	// Use this for initialization
	void Start ()
	{
		_velocity = new Vector3 (0, 0);
	}

	// Update is called once per frame
	void Update ()
	{
		// Velocity and gravity are per frame and not scaled by frame time.
		_velocity.y -= gravityCoef;
		transform.position += _velocity;
	}

	void OnTriggerEnter (Collider collider)
	{
		// A hit replaces the velocity with bounceVector rather than adding to it.
		if (collider.gameObject.tag != gameObject.tag) {
			_velocity = bounceVector;
		}
	}
}
