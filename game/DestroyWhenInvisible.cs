using UnityEngine;

public class DestroyWhenInvisible : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Fires once no camera renders the object, so it needs a Renderer.
	/// </summary>
	void OnBecameInvisible()
	{
		Destroy (gameObject);
	}
}
