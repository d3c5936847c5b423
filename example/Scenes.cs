// The host's part: builds the scenes in code with the game's own classes, as Unity's scene files
// would hold them. Placeholders only: no art, no sound.
using System.Linq;
using UnityEngine;

/// <summary>
/// Each public method begins with Load and then creates its objects in order. The helpers that
/// return a GameObject return the one they worked on, so calls nest as Label (Make (...)).
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The game: the hero at x = 0, waves from both sides, the interface, the menus and the tutorial.
	/// </summary>
	public static void Game ()
	{
		Load ();
		// A new start of the program: only the preferences are kept.
		GameContext.gold = GameContext.soul = GameContext.gem = GameContext.currentLevel = 0;
		Make ("GameContext").AddComponent<GameContext> ();

		// The hero comes before the objects whose Start reads his stats.
		GameObject hero = Make ("Hero");
		Animator heroAnimator = hero.AddComponent<Animator> ();
		// Step sends each event when the normalized time passes it. With a 0.3 s length,
		// DealDamage goes at 0.15 s and EndAttack at 0.3 s.
		heroAnimator.AddState ("Attack1", 0.3f, (0.5f, "DealDamage"), (1f, "EndAttack"));
		// A miss ends the attack at 0.3 s, like Attack1, but sends no DealDamage.
		heroAnimator.AddState ("Miss", 0.3f, (1f, "EndAttack"));
		hero.AddComponent<SpriteRenderer> ();
		hero.AddComponent<BoxCollider> ().size = new Vector3 (0.2f, 0.3f, 1);
		hero.AddComponent<HeroStats> ();
		hero.AddComponent<HeroPassives> ();
		// MonsterController and GameContext reach these stats through GameObject.Find ("Hero"),
		// which sees only active objects, so both the name and an active hero matter.
		hero.AddComponent<HeroAdvancedStats> ();
		HeroController heroController = hero.AddComponent<HeroController> ();
		// Each sound is kept in its own field, because GetComponent<AudioSource> would return only
		// the first one added.
		heroController.swordSound = hero.AddComponent<AudioSource> ();
		heroController.hitSound = hero.AddComponent<AudioSource> ();
		heroController.superpowerAura = Inactive (Make ("SuperpowerAura", 0, 0, hero.transform));
		heroController.invulnerabilityAura = Inactive (Make ("InvulnerabilityAura", 0, 0, hero.transform));

		GameObject spawner = Make ("Spawner");
		Make ("LeftSpawner", -2, 0, spawner.transform);
		Make ("RightSpawner", 2, 0, spawner.transform);
		spawner.AddComponent<SpawnerController> ().monsters = new[] {
			Monster<MonsterController> ("Cha_Slime"), Monster<PantherController> ("Panther"), Monster<ParrotController> ("Parrot")
		};
		Make ("Monsters_container");

		GameObject arrow = Make ("SkeletonArrow");
		arrow.tag = "monster";
		arrow.AddComponent<BoxCollider> ().size = new Vector3 (0.1f, 0.05f, 1);
		arrow.AddComponent<SkeletonArrowBehaviour> ();
		// The archer stands at x = 2, on the hero's right, and its model is the arrow prefab.
		Spawn archer = Make ("SkeletonArcher", 2, 0).AddComponent<Spawn> ();
		archer.model = PlayerLoop.Prefab (arrow);
		archer.spawnTime = 30;

		// textObj keeps the order of the four names. ToArray makes all four labelled prefabs here,
		// while the scene is built.
		Make ("TextFactory").AddComponent<TextFactory> ().textObj = new[] { "damage_text", "critical_text", "evade_text", "hero_damage_text" }
			.Select (name => PlayerLoop.Prefab (Label (Make (name)))).ToArray ();
		Make ("TextFactoryContainer");

		GameObject healthBar = Make ("HeroHealthBar", 0, 1);
		HeroHealthBarController healthBarController = healthBar.AddComponent<HeroHealthBarController> ();
		healthBarController.bar = Make ("Bar", 0, 0, healthBar.transform);
		healthBarController.bar.AddComponent<UIWidget> ().width = 200;
		Label (Make ("HPAmount", 0, 0, healthBar.transform));

		// x = -3000 lies far outside the camera's half-width of 5 × 16 / 9 ≈ 8.9.
		Label (Make ("WaveText", -3000, 0)).AddComponent<WaveTextBehaviour> ();
		Button ("LeftButton", "attackleft", -1, -1);
		Button ("RightButton", "attackright", 1, -1);
		Skill ("TornadoButton", -1, "tornado", "tornadoSkill");
		Skill ("SuperpowerButton", 0, "superpower", "superpowerSkill");
		Skill ("InvulnerabilityButton", 1, "invulnerability", "invulnerabilitySkill");

		GameObject soulMenu = Make ("SoulMenu");
		// These names match keys of HeroPassives.passives, whose levels an upgrade raises.
		foreach (string passive in new[] { "attack_power", "health_point", "crit_chance", "gold_drop" }) {
			GameObject upgrade = Make (passive, 0, 0, soulMenu.transform);
			upgrade.AddComponent<UIButton> ();
			UpgradePassive upgradePassive = upgrade.AddComponent<UpgradePassive> ();
			upgradePassive.passiveName = passive;
			upgradePassive.costObject = Label (Make ("Cost", 0, 0, upgrade.transform));
			upgradePassive.costObject.AddComponent<UpdateCost> ();
		}
		GameObject gemMenu = Make ("GemMenu");
		// MenuBackground is made at the top level, not under GemMenu, so hiding the menu leaves it
		// active.
		gemMenu.AddComponent<GemMenuController> ().MenuBackground = Make ("MenuBackground");
		Priced (Button ("goldBoost", "goldBoost", 0, 0, gemMenu.transform), 20);
		Priced (Button ("flameBoost", "flameBoost", 0, 0, gemMenu.transform), 20);
		Priced (Button ("jumpWaves", "jumpWaves", 0, 0, gemMenu.transform), 100);
		foreach (string name in new[] { "ReviewButton", "buySmallPack", "buyLargePack" }) {
			Button (name, name, 0, 0, gemMenu.transform);
		}
		// Each menu starts hidden until ShowMenu.OnClick activates it and triggers openMenu with
		// its name, such as SoulMenu.
		Make ("GoldMenuButton").AddComponent<ShowMenu> ().menu = Inactive (Make ("GoldMenu"));
		Make ("SoulMenuButton").AddComponent<ShowMenu> ().menu = Inactive (soulMenu);
		Make ("GemMenuButton").AddComponent<ShowMenu> ().menu = Inactive (gemMenu);
		// GameContext triggers SoulReward with the souls from the first death. At level 4 with no
		// soul_drop bonus, (4 + 1) × (1 + 0 / 100) gives 5.
		Label (Make ("SoulReward")).AddComponent<SoulReward> ();

		TutorialManager tutorial = Make ("TutorialManager").AddComponent<TutorialManager> ();
		tutorial.Hero = hero;
		tutorial.AttackTutorial = Make ("AttackTutorial");
		Make ("Left", -1, 0, tutorial.AttackTutorial.transform);
		Make ("Right", 1, 0, tutorial.AttackTutorial.transform);
		Inactive (tutorial.AttackTutorial);
		tutorial.HeroStatsTutorial = Inactive (Make ("HeroStatsTutorial"));
		tutorial.HeroUpgradeTutorial = Inactive (Make ("HeroUpgradeTutorial"));
		Button ("TutorialButton", "tutorial.button", 0, -1);
	}

	/// <summary>
	/// The components the game scene has no place for: balls emitted and falling, bouncing off a
	/// paddle that follows the pointer, gone at a limit or out of view; a box to drag; a runner.
	/// </summary>
	public static void Playground ()
	{
		Load ();
		GameObject ball = Make ("Ball");
		ball.tag = "ball";
		ball.AddComponent<SpriteRenderer> ();
		ball.AddComponent<BoxCollider> ().size = new Vector3 (0.3f, 0.3f, 1);
		ball.AddComponent<DirectionalMovement> ();
		Bounce bounce = ball.AddComponent<Bounce> ();
		bounce.bounceVector = new Vector3 (0.05f, 0.15f);
		bounce.gravityCoef = 0.005f;
		// The box from y = -4 down, given from its other corner.
		DestroyAt floor = ball.AddComponent<DestroyAt> ();
		floor.limit = new Vector3 (10, -4, 1);
		// limit plus limitSize gives the far corner, so the box spans x from 10 to -10, y from -4
		// to -10 and z from 1 to -1.
		floor.limitSize = new Vector3 (-20, -6, -2);
		ball.AddComponent<DestroyWhenInvisible> ();
		// The ball itself, not the value returned here, is then handed to the Emitter and the
		// Spawn as their model.
		PlayerLoop.Prefab (ball);

		Emitter emitter = Make ("Emitter", 0, 4).AddComponent<Emitter> ();
		emitter.models = new[] { ball };
		emitter.spawnTime = 1;
		emitter.spawnTimeVariation = 0.5f;
		emitter.direction = new Vector3 (0, -0.02f);
		emitter.directionVariation = new Vector3 (0.04f, 0);
		Spawn spawn = Make ("Spawn", 0, 4).AddComponent<Spawn> ();
		spawn.model = ball;
		spawn.spawnTime = 2;
		spawn.radius = new Vector3 (8, 0);

		// The paddle at y = -3, 3 units wide, stands above the DestroyAt box that begins at y =
		// -4.
		GameObject paddle = Make ("Paddle", 0, -3);
		paddle.AddComponent<BoxCollider> ().size = new Vector3 (3, 0.3f, 1);
		paddle.AddComponent<HorizontalMouseFollow> ();
		Make ("Box", -5, 0).AddComponent<DragAndDrop> ();
		GameObject runner = Make ("Runner", 5, 0);
		// No states are added to the runner's Animator, so any state it is triggered into lasts a
		// second and sends no events.
		runner.AddComponent<OnTouchEvent> ().anim = runner.AddComponent<Animator> ();
	}

	static void Load ()
	{
		PlayerLoop.Clear ();
		EventsManager.Reset ();
		// The camera stands at z = -10. ScreenPointToRay starts its rays there and points them
		// along +z, toward objects at z = 0.
		GameObject camera = Make ("Main Camera", 0, 0);
		camera.transform.position = new Vector3 (0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
	}

	/// <summary>
	/// The GameObject constructor adds every object to PlayerLoop.objects, the list that the show
	/// command prints.
	/// </summary>
	static GameObject Make (string name, float x = 0, float y = 0, Transform parent = null)
	{
		var go = new GameObject (name);
		go.transform.parent = parent;
		// This is set after the parent, so x and y are relative to it. HPAmount at (0, 0) under
		// HeroHealthBar sits at world (0, 1).
		go.transform.localPosition = new Vector3 (x, y);
		return go;
	}

	static GameObject Inactive (GameObject go)
	{
		go.SetActive (false);
		return go;
	}

	static GameObject Label (GameObject go)
	{
		go.AddComponent<UILabel> ();
		return go;
	}

	static GameObject Button (string name, string eventName, float x, float y, Transform parent = null)
	{
		GameObject button = Make (name, x, y, parent);
		button.AddComponent<EmitEventOnMouseDown> ().eventName = eventName;
		return button;
	}

	static void Priced (GameObject button, int amount)
	{
		button.AddComponent<UIButton> ();
		button.AddComponent<GemAmountButton> ().amount = amount;
	}

	/// <summary>
	/// Nothing in the game raises intelligence, so each skill unlocks at 1.
	/// </summary>
	static void Skill (string name, float x, string skillName, string skillEvent)
	{
		GameObject button = Make (name, x, -1.5f);
		button.AddComponent<UISprite> ();
		SkillButtonBehaviour skill = button.AddComponent<SkillButtonBehaviour> ();
		skill.intUnlock = 1;
		skill.skillName = skillName;
		skill.skillEvent = skillEvent;
		skill.text = Label (Make ("Text", 0, 0, button.transform));
	}

	/// <summary>
	/// TakeDamage at zero hp sends Die, and the base Die triggers Death. After its 0.5 s, the
	/// EndDeath event destroys the monster.
	/// </summary>
	static GameObject Monster<T> (string name) where T : MonsterController, new()
	{
		GameObject monster = Make (name);
		monster.tag = "monster";
		monster.AddComponent<BoxCollider> ().size = new Vector3 (0.2f, 0.2f, 1);
		Animator animator = monster.AddComponent<Animator> ();
		animator.AddState ("Death", 0.5f, (1f, "EndDeath"));
		if (typeof (T) == typeof (PantherController)) {
			// The type test is exact, so only PantherController itself gets the Stealth state.
			animator.AddState ("Stealth", 1f, (1f, "ExitStealth"));
		}
		monster.AddComponent<MonsterStats> ();
		monster.AddComponent<T> ();
		// MonsterController.Start looks up this child by the name HealthBar and scales its x to
		// current_hp / max_hp.
		Make ("HealthBar", 0, 0.15f, monster.transform);
		return PlayerLoop.Prefab (monster);
	}
}
