/*
 * Turns the hero's base attributes from HeroStats and bonus values from HeroPassives into derived
 * combat numbers, and regenerates health over time. Results live in the public advancedStats
 * dictionary under string keys, which HeroController and the health bar read and write directly.
 * Start fills the dictionary, seeds current_hp from max_hp and subscribes UpdateAdvancedStats to
 * updateherostats, so every later recompute goes through that event. UpdateAdvancedStats never
 * touches current_hp, so a changed max_hp leaves current health where it was. Update adds regen
 * once per regen_step until HeroDied or waveFinished stops it.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroAdvancedStats : MonoBehaviour {
    // Default values
    private float DEFAULT_POWER = 5;
    private float DEFAULT_HP = 100;
    private float DEFAULT_REGEN_STEP = 1;
    /// <summary>
    /// No initializer, so this is 0 and regeneration comes only from vitality.
    /// </summary>
    private float DEFAULT_REGEN;
    private float DEFAULT_CRITICAL_CHANCE = 5;
    private float DEFAULT_CRITICAL_DAMAGE = 25;
    private float DEFAULT_RANGE = 0.27f;
    private float DEFAULT_KNOCK_BACK = 0.4f;
    private float DEFAULT_STUN_TIME = 1f;
    private float DEFAULT_TORNADO_DURATION = 2;
    private float DEFAULT_TORNADO_COOLDOWN = 30;
    private float DEFAULT_SUPERPOWER_DURATION = 4;
    private float DEFAULT_SUPERPOWER_COOLDOWN = 60;
    /// <summary>
    /// Also 0, so evasion comes only from the dexterity+luck curve and passives.
    /// </summary>
    private float DEFAULT_EVASION_CHANCE;

    private float DEFAULT_INVULNERABILITY_DURATION = 2;
    private float DEFAULT_INVULNERABILITY_COOLDOWN = 90;
    
    // Per Skill Point
    private float POWER_PER_STR = 1;
    private float SUPERPOWER_MULTIPLIER = 2;

    private float HP_PER_STR = 1;

    private float CRIT_DAMAGE_PER_DEX = 0.2f;

    private float CD_PER_INT = 0.5f;

    private float HP_PER_VIT = 5;
    private float REGEN_PER_VIT = 0.5f;

    private float GOLD_PER_LUCK = 0.15f;
    private float EVASION_PER_LUCK = 0.5f;

    // Upper limits
    private float CRIT_CHANCE_LIMIT = 75;
    private float EVASION_LIMIT = 75;
    private float CD_LIMIT = 75;

    // Internal
    private HeroPassives _passives;

    private HeroStats _stats;
    public Dictionary<string, float> advancedStats = new Dictionary<string, float>();

    private bool _stopRegen;

    private float _time;

    [HideInInspector]
    public bool superpowerSkill;

    // Use this for initialization
    void Start () {
        _passives = gameObject.GetComponent<HeroPassives>();
        _stats = gameObject.GetComponent<HeroStats>();

        // Must run before the next line, because it is what creates the max_hp key that current_hp
        // is copied from.
        UpdateAdvancedStats();

        // The event lets other components, such as HeroController toggling superpower, force a
        // full recompute.
        EventsManager.Register("updateherostats", UpdateAdvancedStats);

        advancedStats["current_hp"] = advancedStats["max_hp"];
        EventsManager.Trigger("HeroHpUpdate");

        EventsManager.Register("HeroDied", () =>
        {
            _stopRegen = true;
        });

        EventsManager.Register("waveFinished", () =>
        {
            _stopRegen = true;
        });
	}

    /// <summary>
    /// Recomputes every derived stat except current_hp and then notifies listeners, so the health
    /// bar redraws against the new max_hp.
    /// </summary>
    public void UpdateAdvancedStats()
    {
        advancedStats["power"] = GetPower();
        advancedStats["max_hp"] = GetMaxHp();
        advancedStats["regen"] = GetRegen();
        advancedStats["regen_step"] = GetRegenStep();
        advancedStats["crit_chance"] = GetCriticalChance();
        advancedStats["crit_damage"] = GetCriticalDamage();
        advancedStats["evasion"] = GetEvasionChance();
        advancedStats["range"] = GetRange();
        advancedStats["knockback"] = GetKnockBack();
        advancedStats["stun_time"] = GetStunTime();

        advancedStats["gold_drop"] = GetGoldModifier();
        advancedStats["soul_drop"] = GetSoulModifier();
        advancedStats["life_leech"] = GetLifeLeech();
        advancedStats["reflect"] = GetReflect();

        advancedStats["tornado_duration"] = GetTornadoDuration();
        advancedStats["tornado_cooldown"] = GetTornadoCooldown();

        advancedStats["superpower_duration"] = GetSuperPowerDuration();
        advancedStats["superpower_cooldown"] = GetSuperPowerCooldown();

        advancedStats["invulnerability_duration"] = GetInvulnerabilityDuration();
        advancedStats["invulnerability_cooldown"] = GetInvulnerabilityCooldown();

        EventsManager.Trigger("HeroHpUpdate");
        EventsManager.Trigger("herostatsupdated");
    }

    /// <summary>
    /// Plain dictionary lookup, so an unknown key throws KeyNotFoundException.
    /// </summary>
    public float GetAdvancedStats(string stats)
    {
        return advancedStats[stats];
    }

    public void SetAdvancedStats(string stats, float value)
    {
        advancedStats[stats] = value;
    }

    /// <summary>
    /// Flat part, then percent, then superpower. Example: strength 10 and no passives gives 5 + 9 =
    /// 14; power_percent 20 makes it 16.8; superpower doubles that to 33.6.
    /// </summary>
    public float GetPower()
    {
        
        float result = DEFAULT_POWER + (POWER_PER_STR * (_stats.strength - 1)) + _passives.GetPassiveValue("attack_power");
        // Add % calculation
        result *= (1 + _passives.GetPassiveValue("power_percent") / 100);

        // Skill
        if(superpowerSkill){
            result *= SUPERPOWER_MULTIPLIER;
        }

        return result;
    }

    /// <summary>
    /// Example: strength 10 and vitality 5 with no passives gives 100 + 9 + 20 = 129.
    /// </summary>
    public float GetMaxHp()
    {
        float result = DEFAULT_HP + (HP_PER_STR * (_stats.strength - 1)) + (HP_PER_VIT * (_stats.vitality - 1)) + _passives.GetPassiveValue("health_point");

        // Add % calculation
        result *= (1 + _passives.GetPassiveValue("life_percent") / 100);
        return result;
    }
    /// <summary>
    /// HP added per regen step. Example: vitality 5 gives 0 + 0.5 * 4 = 2, and regeneration 50
    /// raises it to 3.
    /// </summary>
    public float GetRegen()
    {
        float result = DEFAULT_REGEN + (REGEN_PER_VIT * (_stats.vitality - 1));

        // Add % calculation
        result *= (1 + _passives.GetPassiveValue("regeneration") / 100);

        return result;
    }

    public float GetRegenStep()
    {
        // No passives at the moment for regen
        // Regen passives should be in regen stats
        return DEFAULT_REGEN_STEP;
    }

    /// <summary>
    /// Ease-out curve over dexterity 1..1000, plus base and passive, capped at 75. Example:
    /// dexterity 501 gives (1 - 0.5²) * 75 = 56.25, plus 5 = 61.25. Dexterity 1 gives just the base
    /// 5.
    /// </summary>
    public float GetCriticalChance()
    {
        float input = Mathf.Min((float)_stats.dexterity, 1000);

        // Exponential interpolation
        float result = (1 - Mathf.Pow((1 - ((input - 1) / 1000)), 2)) * CRIT_CHANCE_LIMIT +  DEFAULT_CRITICAL_CHANCE + _passives.GetPassiveValue("crit_chance");
        return Mathf.Min(CRIT_CHANCE_LIMIT, result);
    }

    public float GetCriticalDamage()
    {
        float result = DEFAULT_CRITICAL_DAMAGE + (CRIT_DAMAGE_PER_DEX * (_stats.dexterity - 1)) + _passives.GetPassiveValue("crit_damage");
        return result;
    }

    public float GetEvasionChance()
    {
        // Same curve over dexterity+luck capped at 2000. Example: a sum of 1001 gives (1 - 0.5²) *
        // 75 = 56.25, capped at 75 together with passives.
        float input = Mathf.Min((float)_stats.dexterity + _stats.luck, 2000);

        // Exponential interpolation
        float result = (1 - Mathf.Pow((1 - ((input - 1) / 2000)), 2)) * EVASION_LIMIT + DEFAULT_EVASION_CHANCE + _passives.GetPassiveValue("evasion");
        return Mathf.Min(EVASION_LIMIT, result);
    }

    public float GetRange()
    {
        return DEFAULT_RANGE;
    }
    public float GetKnockBack()
    {
        return DEFAULT_KNOCK_BACK;
    }

    public float GetStunTime()
    {
        return DEFAULT_STUN_TIME * (1 + _passives.GetPassiveValue("stun_duration") / 100);
    }

    public float GetGoldModifier()
    {
        return (GOLD_PER_LUCK * (_stats.luck - 1)) + _passives.GetPassiveValue("gold_drop");
    }

    public float GetSoulModifier()
    {
        return _passives.GetPassiveValue("soul_drop");
    }

    /// <summary>
    /// Returns a reduction fraction from 0 to 0.75, not a time. Example: intelligence 501 gives
    /// 0.75 * 0.75 = 0.5625, so the tornado cooldown becomes 30 * 0.4375 = 13.125.
    /// </summary>
    public float GetSkillCooldown()
    {
        float input = Mathf.Min((float)_stats.intelligence, 1000);

        // Exponential interpolation
        float result = (1 - Mathf.Pow((1 - ((input - 1) / 1000)), 2)) * (CD_LIMIT / 100);
        return result;
    }

    public float GetTornadoDuration()
    {
        float result = DEFAULT_TORNADO_DURATION * (1 + _passives.GetPassiveValue("tornado_duration") / 100);
        return result;
    }

    public float GetTornadoCooldown()
    {
        float result = DEFAULT_TORNADO_COOLDOWN * (1 - GetSkillCooldown());
        return result;
    }

    public float GetSuperPowerDuration()
    {
        float result = DEFAULT_SUPERPOWER_DURATION * (1 + _passives.GetPassiveValue("superpower_duration") / 100);
        return result;
    }

    public float GetSuperPowerCooldown()
    {
        float result = DEFAULT_SUPERPOWER_COOLDOWN * (1 - GetSkillCooldown());
        return result;
    }

    public float GetInvulnerabilityDuration()
    {
        float result = DEFAULT_INVULNERABILITY_DURATION * (1 + _passives.GetPassiveValue("invulnerability_duration") / 100);
        return result;
    }

    public float GetInvulnerabilityCooldown()
    {
        float result = DEFAULT_INVULNERABILITY_COOLDOWN * (1 - GetSkillCooldown());
        return result;
    }

    public float GetLifeLeech(){
        return _passives.GetPassiveValue("life_leech");
    }

    public float GetReflect(){
        return _passives.GetPassiveValue("reflect");
    }
	
	// Update is called once per frame
	void Update () {
        // Time keeps accumulating even after regen stops.
        _time += Time.deltaTime;
        if (_stopRegen)
        {
            return;
        }

        // Catches up on long frames: each whole regen_step adds one regen tick, clamped to max_hp.
        // HeroHpUpdate fires on every tick, even at full health.
        while (_time > advancedStats["regen_step"])
        {
            if (advancedStats["current_hp"] < advancedStats["max_hp"])
            {
                advancedStats["current_hp"] += advancedStats["regen"];
                if (advancedStats["current_hp"] > advancedStats["max_hp"])
                {
                    advancedStats["current_hp"] = advancedStats["max_hp"];
                }
            }
            EventsManager.Trigger("HeroHpUpdate");
            _time -= advancedStats["regen_step"];
        }
	}
}
