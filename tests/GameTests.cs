using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene, the events and the preferences are static, as in Unity: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the program does, with a fixed random seed and no saved preferences,
/// and plays it through the player loop.
/// </summary>
public class GameTests
{
	/// <summary>
	/// With this key unset the tutorials run and pause the game; 0 keeps them out of the other
	/// tests.
	/// </summary>
	static GameObject Start (bool tutorial = false)
	{
		PlayerPrefs.DeleteAll ();
		if (!tutorial) {
			PlayerPrefs.SetInt ("game.enableTutorial", 0);
		}
		Random.InitState (1);
		Scenes.Game ();
		return GameObject.Find ("Hero");
	}

	static GameObject Find (string name) => GameObject.Find (name);

	static string Text (GameObject go) => go.GetComponent<UILabel> ().text;

	static GameObject[] Monsters => GameObject.FindGameObjectsWithTag ("monster");

	static HeroAdvancedStats Stats => Find ("Hero").GetComponent<HeroAdvancedStats> ();

	static float Stat (string name) => Stats.GetAdvancedStats (name);

	[Fact]
	public void Waves_come_from_both_sides_and_the_next_follows_a_finished_one ()
	{
		GameObject hero = Start ();
		// delta_time is 3: the pair at time 0 comes at 3 s, one a side, the pair at time 4 at 7 s.
		PlayerLoop.Run (3.1f);
		Assert.Equal ("wave 1", Text (Find ("WaveText")));
		Assert.Equal (new[] { -1, 1 }, Monsters.Select (m => System.Math.Sign (m.transform.position.x)).OrderBy (x => x));
		PlayerLoop.Run (4);
		Assert.Equal (4, Monsters.Length);

		// Strong enough to kill with one blow, the hero ends the wave.
		hero.GetComponent<HeroStats> ().strength = 100;
		EventsManager.Trigger ("updateherostats");
		// Capped at 40 rounds so a wave that never ends fails instead of hanging; both sides are
		// struck since monsters come from both.
		for (int i = 0; i < 40 && GameContext.currentLevel == 0; i++) {
			PlayerLoop.Click ("LeftButton");
			PlayerLoop.Run (0.5f);
			PlayerLoop.Click ("RightButton");
			PlayerLoop.Run (0.5f);
		}
		Assert.Equal (1, GameContext.currentLevel);
		Assert.Equal (7, GameContext.gold);
		// Its pairs at times 0 and 0.5 come at 3 and 3.5 s, the next at 5 s.
		PlayerLoop.Run (4);
		Assert.Equal ("wave 2", Text (Find ("WaveText")));
		Assert.Equal (4, Monsters.Length);
	}

	[Fact]
	public void An_attack_hits_knocks_back_kills_and_pays_gold_and_a_miss_holds_the_hero ()
	{
		GameObject hero = Start ();
		PlayerLoop.Frame ();
		PlayerLoop.Click ("LeftButton");
		PlayerLoop.Click ("RightButton");
		// With no monster in reach both clicks miss, and the right click leaves him facing left.
		Assert.Equal ("Miss", hero.GetComponent<Animator> ().state);
		Assert.Equal (-1, hero.GetComponent<HeroController> ().direction);

		PlayerLoop.Run (9);
		GameObject monster = Monsters.First (m => m.transform.position.x < 0);
		PlayerLoop.Click ("LeftButton");
		PlayerLoop.Run (0.2f);
		// A drop from 10 hp to 5 puts the health bar at half its width.
		Assert.Equal (5, monster.GetComponent<MonsterStats> ().current_hp);
		Assert.Equal (0.5f, monster.transform.Find ("HealthBar").localScale.x);
		Assert.True (monster.transform.position.x < -0.7f);

		// Stunned for a second, it walks back and takes the last blow.
		PlayerLoop.Run (2.5f);
		PlayerLoop.Click ("LeftButton");
		PlayerLoop.Run (1);
		// A destroyed object tests false, as in Unity.
		Assert.False (monster);
		Assert.Equal (1, GameContext.gold);
	}

	[Fact]
	public void Monsters_hurt_the_hero_the_bar_follows_and_only_his_first_death_gives_souls ()
	{
		Start ();
		PlayerLoop.Run (10);
		Assert.Equal (90, Stat ("current_hp"));
		Assert.Equal ("90", Text (Find ("HPAmount")));
		Assert.Equal (180, Find ("Bar").GetComponent<UIWidget> ().width);

		// Damage goes on past 0 hp; a soul count of 1 shows later deaths paid nothing.
		PlayerLoop.Run (40);
		Assert.Equal (0, Stat ("current_hp"));
		Assert.Equal (1, GameContext.soul);
		Assert.Equal ("YOU EARNED 1", Text (Find ("SoulReward")));
	}

	[Fact]
	public void Skills_double_the_power_spin_both_ways_and_shield_the_hero ()
	{
		GameObject hero = Start ();
		PlayerLoop.Run (9);
		PlayerLoop.Click ("SuperpowerButton");
		Assert.Equal (10, Stat ("power"));
		PlayerLoop.Click ("TornadoButton");
		PlayerLoop.Run (1);
		Assert.Equal (2, GameContext.gold);

		PlayerLoop.Click ("InvulnerabilityButton");
		float hp = Stat ("current_hp");
		EventsManager.Trigger ("DamageHero", 50f, hero);
		Assert.Equal (hp, Stat ("current_hp"));
		// Three seconds on, superpower and the shield have worn off, so the same 50 damage now
		// lands.
		PlayerLoop.Run (3);
		Assert.Equal (5, Stat ("power"));
		hp = Stat ("current_hp");
		EventsManager.Trigger ("DamageHero", 50f, hero);
		Assert.Equal (hp - 50, Stat ("current_hp"));
	}

	[Fact]
	public void A_skill_unlocks_with_intelligence_and_its_cooldown_outlasts_a_restart ()
	{
		GameObject hero = Start ();
		GameObject text = Find ("SuperpowerButton").transform.Find ("Text").gameObject;
		Find ("SuperpowerButton").GetComponent<SkillButtonBehaviour> ().intUnlock = 2;
		// Below the intelligence needed the click does nothing and the label names the
		// requirement.
		PlayerLoop.Click ("SuperpowerButton");
		Assert.Equal (5, Stat ("power"));
		Assert.Equal ("2 Int\nto unlock", Text (text));

		hero.GetComponent<HeroStats> ().intelligence = 2;
		EventsManager.Trigger ("updateherostats");
		PlayerLoop.Click ("SuperpowerButton");
		Assert.Equal (10, Stat ("power"));
		PlayerLoop.Run (10);

		// Scenes.Game restarts the scene; 11 s after use the button still counts 48, and 49 s more
		// clear it.
		Scenes.Game ();
		text = Find ("SuperpowerButton").transform.Find ("Text").gameObject;
		PlayerLoop.Run (1);
		PlayerLoop.Click ("SuperpowerButton");
		Assert.Equal (5, Stat ("power"));
		Assert.Equal ("48", Text (text));
		PlayerLoop.Run (49);
		Assert.False (text.activeSelf);
		PlayerLoop.Click ("SuperpowerButton");
		Assert.Equal (10, Stat ("power"));
	}

	[Fact]
	public void A_passive_upgrade_spends_souls_and_raises_its_stat ()
	{
		Start ();
		PlayerLoop.Frame ();
		EventsManager.Trigger ("SoulUpdate", 10);
		PlayerLoop.Click ("SoulMenuButton");
		GameObject upgrade = Find ("attack_power");
		Assert.Equal ("6", Text (upgrade.transform.Find ("Cost").gameObject));

		// 10 souls less the cost of 6 leaves 4; the cost then rises to 10, which 4 cannot pay.
		PlayerLoop.Click ("attack_power");
		Assert.Equal (4, GameContext.soul);
		Assert.Equal (6, Stat ("power"));
		Assert.Equal ("10", Text (upgrade.transform.Find ("Cost").gameObject));
		PlayerLoop.Click ("attack_power");
		Assert.Equal (4, GameContext.soul);
	}

	[Fact]
	public void The_gem_shop_sells_boosts_and_a_jump_and_gives_gems_for_packs_and_one_review ()
	{
		Start ();
		PlayerLoop.Click ("GemMenuButton");
		// With no gems the boost is not bought and nothing is stored.
		PlayerLoop.Click ("goldBoost");
		Assert.False (PlayerPrefs.HasKey ("bonus.gold"));

		PlayerLoop.Click ("buySmallPack");
		PlayerLoop.Click ("ReviewButton");
		// The second review click adds nothing: only one review pays.
		PlayerLoop.Click ("ReviewButton");
		Assert.Equal (150, GameContext.gem);
		// The boost costs 20 gems, 150 to 130, and stores 600 in bonus.gold.
		PlayerLoop.Click ("goldBoost");
		Assert.Equal (600, PlayerPrefs.GetFloat ("bonus.gold"));
		Assert.Equal (130, GameContext.gem);

		PlayerLoop.Click ("buyLargePack");
		PlayerLoop.Click ("jumpWaves");
		Assert.Equal (1030, GameContext.gem);
		Assert.Equal (5, GameContext.currentLevel);
		Assert.Null (Find ("GemMenu"));
		Assert.Null (Find ("MenuBackground"));
	}

	[Fact]
	public void The_tutorials_pause_the_game_until_their_button_and_end_once_all_are_done ()
	{
		GameObject hero = Start (tutorial: true);
		PlayerLoop.Run (10);
		Assert.Equal (0, Time.timeScale);
		Assert.NotNull (Find ("AttackTutorial"));
		PlayerLoop.Click ("TutorialButton");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("Attack1", hero.GetComponent<Animator> ().state);

		// Both due in one frame: one tutorial at a time.
		EventsManager.Trigger ("GoldUpdate", 10);
		EventsManager.Trigger ("SoulUpdate", 5);
		PlayerLoop.Frame ();
		Assert.Equal (0, Time.timeScale);
		// Only the first of the two due tutorials shows; the upgrade one waits for the button.
		Assert.Null (Find ("HeroUpgradeTutorial"));
		PlayerLoop.Click ("TutorialButton");
		Assert.NotNull (Find ("GoldMenu"));

		PlayerLoop.Frame ();
		Assert.NotNull (Find ("HeroUpgradeTutorial"));
		PlayerLoop.Click ("TutorialButton");
		Assert.NotNull (Find ("SoulMenu"));
		Assert.Equal (0, PlayerPrefs.GetInt ("game.enableTutorial"));
	}

	[Fact]
	public void The_hero_evades_reflects_crits_and_leeches_by_his_stats ()
	{
		GameObject hero = Start ();
		PlayerLoop.Run (9);
		GameObject monster = Monsters.First (m => m.transform.position.x > 0);
		MonsterStats monsterStats = monster.GetComponent<MonsterStats> ();
		float hp = Stat ("current_hp");
		Stats.SetAdvancedStats ("evasion", 100);
		EventsManager.Trigger ("DamageHero", 50f, monster);
		Assert.Equal (hp, Stat ("current_hp"));
		Assert.Contains (PlayerLoop.objects, go => go.name == "evade_text(Clone)");

		// Less than a whole point is not reflected.
		Stats.SetAdvancedStats ("evasion", 0);
		Stats.SetAdvancedStats ("reflect", 10);
		EventsManager.Trigger ("DamageHero", 5f, monster);
		Assert.Equal (10, monsterStats.current_hp);
		// Reflect 10 returns 10% of 20, 2 points, so the monster goes from 10 to 8.
		EventsManager.Trigger ("DamageHero", 20f, monster);
		Assert.Equal (8, monsterStats.current_hp);

		Stats.SetAdvancedStats ("crit_chance", 100);
		Stats.SetAdvancedStats ("life_leech", 100);
		PlayerLoop.Click ("RightButton");
		PlayerLoop.Run (0.2f);
		// A crit of 6.25 takes 8 to 1.75; full leech gives those 6.25 back, after the 25 from the
		// two unevaded hits.
		Assert.Equal (1.75f, monsterStats.current_hp);
		Assert.Equal (hp - 25 + 6.25f, Stat ("current_hp"));
		Assert.Equal ("6", Text (PlayerLoop.objects.Last (go => go.name == "critical_text(Clone)")));
		// Leeched life stops at the maximum.
		Stats.SetAdvancedStats ("current_hp", Stat ("max_hp") - 1);
		PlayerLoop.Click ("LeftButton");
		PlayerLoop.Run (0.2f);
		Assert.Equal (Stat ("max_hp"), Stat ("current_hp"));
	}

	[Fact]
	public void The_advanced_stats_follow_attributes_and_passives_within_their_limits ()
	{
		GameObject hero = Start ();
		HeroStats stats = hero.GetComponent<HeroStats> ();
		stats.strength = 11;
		stats.vitality = 3;
		stats.dexterity = 1000;
		stats.intelligence = 1000;
		stats.luck = 11;
		hero.GetComponent<HeroPassives> ().passives ["power_percent"] = 100;
		PlayerLoop.Frame ();
		Assert.Equal (30, Stat ("power"));
		Assert.Equal (120, Stat ("max_hp"));
		Assert.Equal (75, Stat ("crit_chance"));
		Assert.Equal (7.5f, Stat ("tornado_cooldown"), 3);
		Assert.Equal (1.5f, Stat ("gold_drop"), 3);

		// Vitality 3 regenerates a point a second.
		Stats.SetAdvancedStats ("current_hp", 100);
		PlayerLoop.Run (2);
		Assert.Equal (102, Stat ("current_hp"));
	}

	[Fact]
	public void A_panther_hides_its_bar_near_the_hero_and_a_parrot_dies_its_own_way_once ()
	{
		Start ();
		PlayerLoop.Frame ();
		GameObject[] prefabs = Find ("Spawner").GetComponent<SpawnerController> ().monsters;
		// Indices 1 and 2 must be a panther and a parrot; the panther starts close to the hero.
		GameObject panther = Object.Instantiate (prefabs [1], new Vector3 (0.8f, 0), Quaternion.identity);
		GameObject parrot = Object.Instantiate (prefabs [2], new Vector3 (-1, 0), Quaternion.identity);
		PlayerLoop.Run (0.6f);
		Assert.Equal ("Stealth", panther.GetComponent<Animator> ().state);
		Assert.False (panther.transform.Find ("HealthBar").gameObject.activeSelf);
		PlayerLoop.Run (1);
		Assert.True (panther.transform.Find ("HealthBar").gameObject.activeSelf);

		// The second hit lands on a parrot already dying; gold 1 shows it was paid for once.
		parrot.GetComponent<MonsterController> ().TakeDamage (10, true);
		parrot.GetComponent<MonsterController> ().TakeDamage (10, true);
		Assert.Equal ("Death", parrot.GetComponent<Animator> ().state);
		PlayerLoop.Run (0.6f);
		Assert.False (parrot);
		Assert.Equal (1, GameContext.gold);
	}

	[Fact]
	public void The_playground_emits_bounces_drags_follows_runs_and_clears ()
	{
		PlayerPrefs.DeleteAll ();
		Random.InitState (1);
		Scenes.Playground ();
		// Balls from the emitter fall on the paddle below it and bounce back up.
		var heights = new Dictionary<GameObject, float> ();
		bool bounced = false;
		for (int i = 0; i < 250; i++) {
			PlayerLoop.Frame ();
			foreach (GameObject ball in PlayerLoop.objects.Where (go => go.tag == "ball").ToArray ()) {
				// A bounce is a ball higher than in the frame before; heights are kept per ball.
				bounced |= heights.TryGetValue (ball, out float y) && ball.transform.position.y > y;
				heights [ball] = ball.transform.position.y;
			}
		}
		Assert.True (bounced);

		GameObject[] balls = PlayerLoop.objects.Where (go => go.tag == "ball").Take (2).ToArray ();
		// One ball below the paddle and one far to the right are both gone the next frame.
		balls [0].transform.position = new Vector3 (0, -4.5f);
		balls [1].transform.position = new Vector3 (20, 0);
		PlayerLoop.Frame ();
		Assert.False (balls [0]);
		Assert.False (balls [1]);

		// Dragging the box moves it to the pointer and the paddle's x follows; once released,
		// pointer moves leave both.
		PlayerLoop.Press ("Box");
		PlayerLoop.Move (1, 2);
		PlayerLoop.Frame ();
		Assert.Equal ("(1, 2, 0)", Find ("Box").transform.position.ToString ());
		Assert.Equal (1, Find ("Paddle").transform.position.x);
		PlayerLoop.Release ();
		PlayerLoop.Move (3, 3);
		PlayerLoop.Frame ();
		Assert.Equal ("(1, 2, 0)", Find ("Box").transform.position.ToString ());
		Assert.Equal (1, Find ("Paddle").transform.position.x);

		PlayerLoop.Press ("Runner");
		Assert.Equal ("Run", Find ("Runner").GetComponent<Animator> ().state);
		PlayerLoop.Release ();
		Assert.Equal ("Walk", Find ("Runner").GetComponent<Animator> ().state);
	}
}
