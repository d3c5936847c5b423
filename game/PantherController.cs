using UnityEngine;

/// <summary>
/// Each monster will have their own C# class that extends MonsterController. This is so that
/// MonsterController can contain all shared functionality (like what to do when running into the
/// player) while the subclass can contain monster-specific functionality (like a stealth mode
/// in the panther).
/// </summary>
public class PantherController : MonsterController {
	/// <summary>
	/// Never reset here, so each panther enters stealth at most once.
	/// </summary>
	private bool _stealth = false;
	
	void Update () {
		// Let the MonsterController run the core logic.
        base.Update();
		// Only the absolute x position is tested against 0.65, so y and z never affect when
		// stealth starts.
		if (_state == "default" && !_stealth) {
			// When the Panther is close to the player and has not used its ability yet,
			// make it invisible by switching to the "stealth" state. This will play an
			// animation and hide its health bar.
			if (Mathf.Abs(transform.position.x) <= 0.65) {
		        _stealth = true;
		        _anim.SetTrigger("Stealth");
		        _health_bar.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// This function runs when the Panther's stealth animation ends.
	/// </summary>
	void ExitStealth() {
		_health_bar.SetActive(true);
	}
}
