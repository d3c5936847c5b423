using UnityEngine;

/// <summary>
/// The player's balances and level for the whole game, and the rewards that events give.
/// </summary>
public class GameContext : MonoBehaviour
{
	public static int gold = 0;
	public static int soul = 0;
	public static int gem = 0;
	public static int currentLevel = 0;

	private bool _rewarded;

	void Awake ()
	{
		// Registered in Awake, so a balance has changed before the buttons' own handlers, registered
		// in their Start, refresh them. A negative value spends.
		EventsManager.Register<int> ("GoldUpdate", (value) => {
			gold += value;
		});
		EventsManager.Register<int> ("SoulUpdate", (value) => {
			soul += value;
		});
		EventsManager.Register<int> ("GemUpdate", (value) => {
			gem += value;
		});

		EventsManager.Register ("waveFinished", () => {
			currentLevel += 1;
			EventsManager.Trigger ("nextLevel");
		});

		// Only the first death of a run gives souls.
		EventsManager.Register ("HeroDied", () => {
			if (_rewarded) {
				return;
			}
			_rewarded = true;
			float soulDrop = GameObject.Find ("Hero").GetComponent<HeroAdvancedStats> ().GetAdvancedStats ("soul_drop");
			int souls = (int)((currentLevel + 1) * (1 + soulDrop / 100));
			EventsManager.Trigger ("SoulUpdate", souls);
			EventsManager.Trigger ("SoulReward", souls);
		});
	}
}
