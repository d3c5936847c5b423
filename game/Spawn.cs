/*
 * Every spawnTime seconds, creates model at a random offset within a box of size radius centred on
 * this object, and parents the copy here.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
	public GameObject model;
	public float spawnTime;
	public Vector3 radius;
	private float _time;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		_time += Time.deltaTime;
		if (_time >= spawnTime) {
			float x = transform.position.x + Random.Range(-radius.x / 2, radius.x / 2);
			float y = transform.position.y + Random.Range(-radius.y / 2, radius.y / 2);
			float z = transform.position.z + Random.Range(-radius.z / 2, radius.z / 2);
			GameObject instance = Instantiate(model, new Vector3(x, y, z), transform.rotation);
			instance.transform.parent = transform;
			// The timer restarts at zero, so time beyond spawnTime is dropped rather than carried
			// into the next spawn.
			_time = 0;
		}
	}
}
