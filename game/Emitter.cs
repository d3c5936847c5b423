/*
 * Spawns a random prefab from models after a randomized interval, parents it to the emitter, and
 * gives its DirectionalMovement a jittered direction.
 */
using UnityEngine;

public class Emitter : MonoBehaviour
{
	public GameObject[] models;
	public float spawnTime;
	public float spawnTimeVariation;
	public Vector3 direction;
	public Vector3 directionVariation;
	private float _time;
	private float _nextSpawnTime;
	// Use this for initialization
	void Start ()
	{
		// The interval varies by up to half the variation each way: spawnTime 2 with variation 1
		// gives a value from 1.5 to 2.5 seconds.
		_nextSpawnTime = spawnTime + Random.Range (-spawnTimeVariation / 2, spawnTimeVariation / 2);
	}

	Vector3 _GetDirection()
	{
		float x = Random.Range (-directionVariation.x / 2, directionVariation.x / 2);
		float y = Random.Range (-directionVariation.y / 2, directionVariation.y / 2);
		float z = Random.Range (-directionVariation.z / 2, directionVariation.z / 2);
		return direction + new Vector3 (x, y, z);
	}
	
	// Update is called once per frame
	void Update ()
	{
		_time += Time.deltaTime;
		if (_time >= _nextSpawnTime) {
			int index = Random.Range(0, models.Length);
			GameObject instance;
			instance = Instantiate (models [index], transform.position, transform.rotation);
			instance.transform.parent = transform;
			// Every model needs a DirectionalMovement component, or this line throws.
			instance.GetComponent<DirectionalMovement>().direction = _GetDirection();
			_time = 0;
			_nextSpawnTime = spawnTime + Random.Range (-spawnTimeVariation / 2, spawnTimeVariation / 2);
		}
	}
}
