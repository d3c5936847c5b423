using UnityEngine;

public class ShowMenu : MonoBehaviour
{
	public GameObject menu;

	/// <summary>
	/// Shows the menu and tells which one opened.
	/// </summary>
	public void OnClick ()
	{
		menu.SetActive (true);
		EventsManager.Trigger ("openMenu", menu.name);
	}
}
