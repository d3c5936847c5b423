using UnityEngine;

public class UpdateCost : MonoBehaviour
{
	public int cost = 10;
	private UILabel _text;
	// Use this for initialization
	void Start ()
	{
		_text = gameObject.GetComponent<UILabel> ();
		_text.text = cost.ToString();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// May run before Start, so the label is fetched on demand. -1 marks an upgrade that isn't
	/// available.
	/// </summary>
	public void ChangeCost(int value)
	{
		if (!_text)
		{
			_text = gameObject.GetComponent<UILabel>();
		}
		
		cost = value;
		_text.text = cost.ToString();
	}
}
