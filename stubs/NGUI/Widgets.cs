// Stand-in for the NGUI user-interface kit: its widgets and button, with only what the game's scripts
// call. Nothing is drawn; the host's input sends OnClick.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width;
	public Color color = new Color (1, 1, 1, 1);
	public AnchorPoint rightAnchor = new AnchorPoint ();

	public class AnchorPoint
	{
		public Transform target;
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
}

/// <summary>
/// A disabled button gets no press, as NGUI turns its collider off.
/// </summary>
public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}
