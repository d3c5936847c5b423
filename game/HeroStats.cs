/*
 * Holds the hero's five attributes, each starting at 1, and reads any one of them by its enum
 * value through GetStat.
 */
using UnityEngine;

/// <summary>
/// The hero's trained attributes.
/// </summary>
public class HeroStats : MonoBehaviour
{
	public enum Stats
	{
		STRENGTH,
		DEXTERITY,
		INTELLIGENCE,
		VITALITY,
		LUCK
	}

	// Attributes start at 1.
	public int strength = 1;
	public int dexterity = 1;
	public int intelligence = 1;
	public int vitality = 1;
	public int luck = 1;

	public int GetStat (Stats stat)
	{
		switch (stat) {
		case Stats.STRENGTH:
			return strength;
		case Stats.DEXTERITY:
			return dexterity;
		case Stats.INTELLIGENCE:
			return intelligence;
		case Stats.VITALITY:
			return vitality;
		// Any value other than the first four, LUCK included, reads luck.
		default:
			return luck;
		}
	}
}
