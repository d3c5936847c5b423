/*
 * Moves the arrow along x at speed times direction units per second and, once within 0.1 units of
 * the Hero object, raises DamageHero with its power and itself, then destroys itself.
 */
using UnityEngine;

public class SkeletonArrowBehaviour : MonoBehaviour
{
    private GameObject _hero;
    public int direction = -1;
    public float speed = 0.1f;
    public float power = 1f;

    void Start()
    {
        _hero = GameObject.Find("Hero");
        // A positive direction turns it 180 degrees about Y; zero or negative leaves it unrotated.
        transform.eulerAngles = new Vector3(0f, direction > 0 ? 180f : 0f, 0f);
    }

    void Update()
    {
        transform.position = new Vector3(transform.position.x + speed * direction * Time.deltaTime, transform.position.y, transform.position.z);
        if (Vector3.Distance(transform.position, _hero.transform.position) <= .1f)
        {
            EventsManager.Trigger("DamageHero", new object[]{ power, gameObject});
            Destroy(gameObject);
        }
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
