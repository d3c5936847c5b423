using UnityEngine;

/// <summary>
/// What every monster shares: it walks to the hero at x = 0, stops where his range reaches it and
/// hits him once a second, takes his blows, drops its gold and dies.
/// </summary>
public class MonsterController : MonoBehaviour
{
	/// <summary>
	/// "default" while it walks, "fight" once it reached the hero, "stopped" once it died.
	/// </summary>
	protected string _state = "default";
	protected Animator _anim;
	protected GameObject _health_bar;

	private MonsterStats _stats;
	private HeroAdvancedStats _hero;
	private float _attackTime;
	private float _stunTime;

	void Start ()
	{
		_anim = GetComponent<Animator> ();
		_stats = GetComponent<MonsterStats> ();
		_health_bar = transform.Find ("HealthBar").gameObject;
		_hero = GameObject.Find ("Hero").GetComponent<HeroAdvancedStats> ();
	}

	protected void Update ()
	{
		// A stunned monster neither walks nor hits.
		if (_stunTime > 0) {
			_stunTime -= Time.deltaTime;
			return;
		}
		if (_state == "default") {
			if (ReachesHero ()) {
				_state = "fight";
				_attackTime = 0;
			} else {
				float step = _stats.speed * Time.deltaTime;
				transform.position += new Vector3 (transform.position.x < 0 ? step : -step, 0);
			}
		} else if (_state == "fight") {
			_attackTime += Time.deltaTime;
			if (_attackTime >= 1) {
				_attackTime -= 1;
				EventsManager.Trigger ("DamageHero", _stats.power, gameObject);
			}
		}
	}

	/// <summary>
	/// Near enough that the hero's range reaches its collider, as HeroController.InRange tests it.
	/// </summary>
	bool ReachesHero ()
	{
		Bounds bounds = GetComponent<BoxCollider> ().bounds;
		float range = _hero.GetAdvancedStats ("range");
		return transform.position.x < 0 ? bounds.max.x > -range : bounds.min.x < range;
	}

	public void TakeDamage (float damage, bool knockback)
	{
		if (_stats.current_hp <= 0) {
			return;
		}
		_stats.current_hp = Mathf.Max (0, _stats.current_hp - damage);
		_health_bar.transform.localScale = new Vector3 (_stats.current_hp / _stats.max_hp, 1, 1);

		if (_stats.current_hp <= 0) {
			EventsManager.Trigger ("GoldUpdate", (int)(_stats.gold * (1 + _hero.GetAdvancedStats ("gold_drop") / 100)));
			StopMoving ();
			// A subclass's own Die takes the place of this one.
			gameObject.SendMessage ("Die");
			return;
		}

		// Pushed away from the hero, it walks back once the stun ends.
		if (knockback) {
			float distance = _hero.GetAdvancedStats ("knockback");
			transform.position += new Vector3 (transform.position.x < 0 ? -distance : distance, 0);
			_stunTime = _hero.GetAdvancedStats ("stun_time");
			_state = "default";
		}
	}

	protected void StopMoving ()
	{
		_state = "stopped";
	}

	void Die ()
	{
		_anim.SetTrigger ("Death");
	}

	/// <summary>
	/// Sent by the end of the Death animation; the wave ends once its monsters are gone.
	/// </summary>
	void EndDeath ()
	{
		Destroy (gameObject);
	}
}
