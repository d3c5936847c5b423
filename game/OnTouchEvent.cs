using UnityEngine;

public class OnTouchEvent : MonoBehaviour
{
	public Animator anim;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// The Animator needs "Run" and "Walk" trigger parameters.
	/// </summary>
	void OnMouseDown()
	{
		anim.SetTrigger ("Run");
	}

	void OnMouseUp()
	{
		anim.SetTrigger ("Walk");
	}
}
