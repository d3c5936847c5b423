using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level of each passive the hero has, bought with souls.
/// </summary>
public class HeroPassives : MonoBehaviour
{
	// Every passive that HeroAdvancedStats reads, at level 0, so the stats begin at their defaults.
	public Dictionary<string, int> passives = new Dictionary<string, int> {
		{ "attack_power", 0 }, { "power_percent", 0 }, { "health_point", 0 }, { "life_percent", 0 },
		{ "regeneration", 0 }, { "crit_chance", 0 }, { "crit_damage", 0 }, { "evasion", 0 },
		{ "stun_duration", 0 }, { "gold_drop", 0 }, { "soul_drop", 0 }, { "life_leech", 0 },
		{ "reflect", 0 }, { "tornado_duration", 0 }, { "superpower_duration", 0 }, { "invulnerability_duration", 0 },
	};

	/// <summary>
	/// The passive's level, or 0 for a passive the hero lacks.
	/// </summary>
	public float GetPassiveValue (string name)
	{
		int level;
		passives.TryGetValue (name, out level);
		return level;
	}

	public void UpgradePassive (string name)
	{
		passives [name] = (int)GetPassiveValue (name) + 1;
		// The derived stats are computed again.
		EventsManager.Trigger ("updateherostats");
	}
}
