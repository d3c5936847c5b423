using UnityEngine;

/// <summary>
/// Each monster will have their own C# class that extends MonsterController. This is so that
/// MonsterController can contain all shared functionality (like what to do when running into the
/// player) while the subclass can contain monster-specific functionality (like a stealth mode
/// in the panther).
/// </summary>
public class ParrotController : MonsterController {
	
	// Override the Die() function in MonsterController. This lets us add functionality when
	// the parrot runs out of health.
	void Die() {
		// Movement stops before the death trigger so the creature stays in place while the
		// animation plays.
		StopMoving();
		_anim.SetTrigger("Death");
	}	
}
