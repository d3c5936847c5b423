/*
 * Timers that HeroController drives frame by frame. The caller must call Reset, set duration, call
 * Start, then call Update each frame until isFinished, then call Stop. TornadoSkill hits both
 * sides at a fixed interval and restores the facing it saved at Start; AuraSkill only shows and
 * hides its aura object.
 */
using UnityEngine;

public class TornadoSkill
{
    public float duration = 1;

    private GameObject _hero;
    private HeroController _heroController;

    private float _timer = 0;
    private Animator _anim;
    private float _hitTimer = 0;
    private float _hitDelay = 0.25f;

    private int _defaultHeroDirection;

    public TornadoSkill(GameObject hero)
    {
        _hero = hero;
        _anim = _hero.GetComponent<Animator>();
        _heroController = _hero.GetComponent<HeroController>();
    }

    public void Start()
    {
        _anim.SetBool("Tornado", true);
        // Saved so Stop can restore facing after the flips in Update.
        _defaultHeroDirection = _heroController.direction;
    }

    public void Reset()
    {
        _timer = 0;
        _hitTimer = 0;
    }

    public void Update()
    {
        _timer += Time.deltaTime;
        if(isFinished())
        {
            return;
        }

        _hitTimer += Time.deltaTime;

        // At most one pair of hits per frame; subtracting the delay keeps the remainder. The first
        // DealDamage hits the opposite side and the second the original side, without turning the
        // sprite.
        if(_hitTimer >= _hitDelay)
        {
            _heroController.direction = -_heroController.direction;
            _heroController.DealDamage();
            _heroController.direction = -_heroController.direction;
            _heroController.DealDamage();

            _hitTimer -= _hitDelay;
        }
    }

    public bool isFinished()
    {
        return _timer >= duration;
    }

    public void Stop()
    {
        _anim.SetBool("Tornado", false);
        _heroController.direction = _defaultHeroDirection;
    }
}

public class AuraSkill
{
    public float duration = 1;

    private GameObject _aura;

    private float _timer = 0;

    public AuraSkill(GameObject aura)
    {
        _aura = aura;
    }

    public void Start()
    {
        _aura.SetActive(true);
    }

    public void Reset()
    {
        _timer = 0;
    }

    public void Update()
    {
        // Only advances the timer; HeroController polls isFinished.
        _timer += Time.deltaTime;
        if(isFinished())
        {
            return;
        }
    }

    public bool isFinished()
    {
        return _timer >= duration;
    }

    public void Stop()
    {
        _aura.SetActive(false);
    }
}
