/*
 * Runs the hero's melee loop, damage intake and timed skills. The attackleft and attackright
 * events turn the hero and start an attack, or buffer one more attack when input arrives late in
 * the current swing. EndAttack then replays the buffered side or returns to idle. DealDamage hits
 * every tagged monster on the facing side within range, and TakeDamage applies evasion, reflect, a
 * red flash and HP loss to HeroAdvancedStats' dictionary. Three skills start from events and are
 * ticked in Update until their timers run out.
 */
using UnityEngine;

public class HeroController : MonoBehaviour {
    private Animator _anim;
    private HeroAdvancedStats _stats;

    public AudioSource swordSound;
    public AudioSource hitSound;

    public Color damaged_color = new Color(1, 0, 0, 1);

	/// <summary>
	/// Facing: 1 is right, -1 is left. TornadoSkill flips it temporarily to hit both sides.
	/// </summary>
	public int direction = 1;
    private int _attackedDirection = 1;

    /// <summary>
    /// Set when a further attack is queued during a swing; EndAttack consumes it.
    /// </summary>
    private bool _attacked;
    private bool _attacking;
    private bool _missed;

    private TornadoSkill _tornadoSkill;
    private bool _tornado;

    private AuraSkill _superpowerSkill;
    private bool _superpower;
    public GameObject superpowerAura;

    private AuraSkill _invulnerabilitySkill;
    private bool _invulnerability;
    public GameObject invulnerabilityAura;



    private float _restoreColorTime = 0.5f;
    /// <summary>
    /// -1 means no damage flash is pending.
    /// </summary>
    private float _restoreColorTimer = -1;

	// Use this for initialization
	void Start () {
        _anim = GetComponent<Animator>();

        _stats = GetComponent<HeroAdvancedStats>();

        _tornadoSkill = new TornadoSkill(gameObject);

        _superpowerSkill = new AuraSkill(superpowerAura);

        _invulnerabilitySkill = new AuraSkill(invulnerabilityAura);

        EventsManager.Register("attackleft", AttackLeft);
        EventsManager.Register("attackright", AttackRight);
        EventsManager.Register("DamageHero", (float hp, GameObject source) =>
        {
            // Invulnerability skips TakeDamage entirely, so there is no evasion roll, no reflect
            // and no flash.
            if (_invulnerability) return;

            TakeDamage(hp, source);
        });

        EventsManager.Register("tornadoSkill", () => 
        {
            _tornado = true;
            // Reset before assigning duration and calling Start, so triggering the skill again
            // while it runs restarts its timer from zero.
            _tornadoSkill.Reset();
            _tornadoSkill.duration = _stats.GetTornadoDuration();
            _tornadoSkill.Start();
        });

        EventsManager.Register("superpowerSkill", () => 
        {
            // The flag is raised first and the recompute fired after it, so GetPower doubles the
            // stored power.
            _stats.superpowerSkill = true;
            EventsManager.Trigger("updateherostats");
            _superpower = true;
            _superpowerSkill.Reset();
            _superpowerSkill.duration = _stats.GetSuperPowerDuration();
            _superpowerSkill.Start();
        });

        EventsManager.Register("invulnerabilitySkill", () => 
        {
            _invulnerability = true;
            _invulnerabilitySkill.Reset();
            _invulnerabilitySkill.duration = _stats.GetInvulnerabilityDuration();
            _invulnerabilitySkill.Start();
        });
	}
	
    private void AttackLeft()
    {
        if (_attacking)
        {
            // Input counts only in the last 30% of the current animation cycle; earlier presses
            // while attacking are dropped.
            if (_anim.GetCurrentAnimatorStateInfo(0).normalizedTime % 1 > 0.7)
            {
                _attackedDirection = -1;
                _attacked = true;
            }
            return;
        }

        if (_missed || _tornado)
        {
            return;
        }

        // The sprite is mirrored by negating scale x only when the facing actually changes.
        if (direction == 1)
            transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
        direction = -1;
        _attackedDirection = -1;
        Attack();
    }

    private void AttackRight()
    {
        if (_attacking)
        {
            if (_anim.GetCurrentAnimatorStateInfo(0).normalizedTime % 1 > 0.7)
            {
                _attackedDirection = 1;
                _attacked = true;
            }
            return;
        }

        if (_missed || _tornado)
        {
            return;
        }

        if (direction == -1)
            transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
        direction = 1;
        _attackedDirection = 1;
        Attack();
    }

    /// <summary>
    /// Range is measured from world x = 0, not from the hero's position. With &amp;&amp; binding
    /// tighter than ||, this reads (left and left test) or (right and right test). Example: range
    /// 0.27, facing left, collider max.x -0.2 &gt; -0.27, so it is in range. Objects without
    /// MonsterStats count as alive.
    /// </summary>
    public bool InRange()
    {
        GameObject[] monsters = GameObject.FindGameObjectsWithTag("monster");
        float range = _stats.GetAdvancedStats("range");
        foreach (GameObject monster in monsters)
        {
            if ( !(direction == -1 && 
                     ( monster.transform.position.x < 0 && ( monster.GetComponent<BoxCollider>().bounds.max.x > -range ) ) ||
                  direction == 1 && 
                     ( monster.transform.position.x > 0 && ( monster.GetComponent<BoxCollider>().bounds.min.x < range ) ) ) )
            {
                continue;
            } 
            else if ((!monster.GetComponent<MonsterStats>() || monster.GetComponent<MonsterStats>().current_hp > 0))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the side of the first in-range object in FindGameObjectsWithTag order, not the
    /// nearest one, or 0 if there is none.
    /// </summary>
    public int InRangeNoDirection(){
        GameObject[] monsters = GameObject.FindGameObjectsWithTag("monster");
        float range = _stats.GetAdvancedStats("range");
        
        foreach (GameObject monster in monsters)
        {
            if ( monster.transform.position.x < 0 && ( monster.GetComponent<BoxCollider>().bounds.max.x > -range ) )
            {
                    return -1;
            } 
            if ( monster.transform.position.x > 0 && ( monster.GetComponent<BoxCollider>().bounds.min.x < range ) )
            {
                    return 1;
            }
        }

        return 0;
    }

    private void Attack()
    {
        swordSound.Play();
        // Set before the range check, so even a miss blocks new attacks until EndAttack clears it.
        _attacking = true;
        if (!InRange())
        {
            _missed = true;
            _anim.SetTrigger("Miss");
            return;
        }

        _anim.SetTrigger("Attack1");
    }

    private void EndAttack()
    {
        // During a tornado the flags stay set; Update clears them when the tornado ends.
        if (_tornado)
        {
            return;
        }

        // Cleared before the replay below, otherwise AttackRight/AttackLeft would only re-buffer
        // the input.
        _attacking = false;
        _missed = false;
        if (!_attacked)
        {
            _anim.SetTrigger("Idle");
        }
        else
        {
            if (_attackedDirection > 0)
            {
                AttackRight();
            }
            else
            {
                AttackLeft();
            }
        }

        _attacked = false;
    }

    private void _dealDamage(GameObject monster)
    {
        // Critical hit check
        bool isCritical = false;
        // Crit roll. Example: crit_chance 25 succeeds when x <= 0.25.
        float x = Random.Range(0.0f, 1f);
        if (x <= _stats.GetAdvancedStats("crit_chance") / 100){
            isCritical = true;
        }
        
        // Damage check
        float damage = _stats.GetAdvancedStats("power");
        
        // Damage modifier
        if(isCritical){
            // Example: power 20 with crit_damage 25 deals 25. Displayed text truncates to int.
            damage *= (1 + _stats.GetAdvancedStats("crit_damage") / 100);
            EventsManager.Trigger("spawn_text", "critical_text", monster.transform.position + new Vector3(0, 0.1f, 0), ((int)damage).ToString());
        } else {
            EventsManager.Trigger("spawn_text", "damage_text", monster.transform.position + new Vector3(0, 0.1f, 0), ((int)damage).ToString());
        }
        
        // Final damage
        monster.GetComponent<MonsterController>().TakeDamage(damage, true);

        // Life leech
        float leechedHealthPoint = (damage  * _stats.GetAdvancedStats("life_leech") / 100);

        // Leech is a percent of the dealt damage, clamped to max_hp. Example: 20 damage with 10
        // life_leech heals 2.
        if(_stats.GetAdvancedStats("current_hp") + leechedHealthPoint >= _stats.GetAdvancedStats("max_hp")){
            _stats.SetAdvancedStats("current_hp", _stats.GetAdvancedStats("max_hp"));
        } else {
            _stats.SetAdvancedStats("current_hp", _stats.GetAdvancedStats("current_hp") + leechedHealthPoint);
        }
        
        EventsManager.Trigger("HeroHpUpdate");
    }

    /// <summary>
    /// Hits every object in range, not just the first. Arrows are destroyed instead of damaged. The
    /// hit sound plays once per target.
    /// </summary>
    public void DealDamage()
    {
        GameObject[] monsters = GameObject.FindGameObjectsWithTag("monster");
        float range = _stats.GetAdvancedStats("range");
        foreach (GameObject monster in monsters)
        {
            if ( !(direction == -1 && 
                     ( monster.transform.position.x < 0 && ( monster.GetComponent<BoxCollider>().bounds.max.x > -range ) ) ||
                  direction == 1 && 
                     ( monster.transform.position.x > 0 && ( monster.GetComponent<BoxCollider>().bounds.min.x < range ) ) ) )
            {
                continue;
            } 
            else {

                if(monster.GetComponent<MonsterController>())
                    _dealDamage(monster);
                else if(monster.GetComponent<SkeletonArrowBehaviour>())
                    monster.GetComponent<SkeletonArrowBehaviour>().Destroy();
                
                hitSound.Play();
            }
        }
    }

    private void TakeDamage(float hp, GameObject source)
    {
        // Evasion check
        float x = Random.Range(0.0f, 1f);
        // An evaded hit returns here, so it reflects nothing and costs no HP.
        if (x <= _stats.GetAdvancedStats("evasion") / 100){
            EventsManager.Trigger("spawn_text", "evade_text", transform.position, "EVADE");
            return;
        }

        if(source.GetComponent<MonsterController>()){
            float reflectedDmg = hp *  _stats.GetAdvancedStats("reflect") / 100;
            // Reflection below 1 is discarded. Example: an 8 damage hit with reflect 10 gives 0.8,
            // so nothing is reflected.
            if(reflectedDmg >= 1){
                EventsManager.Trigger("spawn_text", "damage_text", source.transform.position, ((int)reflectedDmg).ToString());
                source.GetComponent<MonsterController>().TakeDamage(reflectedDmg, false);
            }
        }

        EventsManager.Trigger("spawn_text", "hero_damage_text", transform.position + new Vector3(0, 0.15f, 0), ((int)hp).ToString());
        gameObject.GetComponent<SpriteRenderer>().color = damaged_color;
        _restoreColorTimer = _restoreColorTime;

        // HP is subtracted at full float precision and clamped at 0 below, which raises HeroDied.
        GetComponent<HeroAdvancedStats>().advancedStats["current_hp"] -= hp;

        if (GetComponent<HeroAdvancedStats>().advancedStats["current_hp"] <= 0)
        {
            GetComponent<HeroAdvancedStats>().advancedStats["current_hp"] = 0;
            EventsManager.Trigger("HeroDied");
        }
        EventsManager.Trigger("HeroHpUpdate");
    }
	
	// Update is called once per frame
	void Update () {
        // Counts down the red flash started in TakeDamage, then restores white.
        if (_restoreColorTimer != -1)
        {
            _restoreColorTimer -= Time.deltaTime;
            if (_restoreColorTimer <= 0) 
            {
                gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
                _restoreColorTimer = -1;
            }
        }

        if (_tornado)
        {
            _tornadoSkill.Update();

            if (_tornadoSkill.isFinished())
            {
                _tornado = false;
                _tornadoSkill.Stop();

                // Clears the attack state that EndAttack left untouched while the tornado ran.
                _missed = false;
                _attacking = false;
                _attacked = false;
            }
        }

        if (_invulnerability)
        {
            _invulnerabilitySkill.Update();

            if (_invulnerabilitySkill.isFinished())
            {
                _invulnerability = false;
                _invulnerabilitySkill.Stop();
            }
        }

        if (_superpower)
        {
            _superpowerSkill.Update();

            if (_superpowerSkill.isFinished())
            {
                // Drops the superpower flag and recomputes, so power returns to normal.
                _stats.superpowerSkill = false;
                EventsManager.Trigger("updateherostats");

                _superpower = false;
                _superpowerSkill.Stop();
            }
        }
	}
}
