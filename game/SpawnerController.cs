/*
 * Runs monster waves loaded from streamingAssets/infos.json, where each wave lists monsters with a
 * spawn time, a side and stats. Finishing the load, or a "nextLevel" event, sets the state to
 * "loaded"; Update then starts the wave at GameContext.currentLevel, builds a sorted list of
 * distinct spawn times, and spawns each group once the wave clock passes its time plus delta_time.
 * When the list runs out the state becomes "wait", and "waveFinished" fires on every frame in
 * which the container has no children.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;

public class SpawnerController : MonoBehaviour
{
	public GameObject[] monsters;
	private GameObject _container;

	private JSONNode	_infos;
	/// <summary>
	/// -1 until StartWave selects a wave.
	/// </summary>
	private int 		_currentWave = -1;
	private float 		_wave_time;
	/// <summary>
	/// Holds one of "notstarted", "loaded", "spawning" or "wait".
	/// </summary>
	private string		_state = "notstarted";

	private List<float> _spawnTime = new List<float> ();
	private GameObject _leftSpawner;
	private GameObject _rightSpawner;

	// Use this for initialization
	void Start ()
	{
		_container = GameObject.Find ("Monsters_container");
		_leftSpawner = transform.Find ("LeftSpawner").gameObject;
		_rightSpawner = transform.Find ("RightSpawner").gameObject;

		_state = "notstarted";
		// The next level loads the wave at GameContext.currentLevel.
		EventsManager.Register ("nextLevel", () => {
			_state = "loaded";
		});
		GetWavesInfos ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (_state == "notstarted") {
			return;
		} else if (_state == "loaded") {
			StartWave ();
		}

		if (_state == "wait" && _container.transform.childCount == 0) {
			EventsManager.Trigger ("waveFinished");
		}

		_wave_time += Time.deltaTime;
		// A while loop, so several spawn times passed within one frame are all handled; each pass
		// spawns every monster whose time equals the head entry.
		while (_spawnTime.Count > 0 && _wave_time > _spawnTime [0] + _infos [_currentWave] ["delta_time"].AsFloat) {
			for (int i = 0; i < _infos [_currentWave] ["monsters"].Count; i++) {
				JSONNode entity = _infos [_currentWave] ["monsters"] [i];
				// Exact float comparison works here because both values are read from the same
				// JSON time fields.
				if (entity ["time"].AsFloat == _spawnTime [0]) {
					SpawnMonster (entity);
				}
			}
			_spawnTime.RemoveAt (0);
			if (_spawnTime.Count <= 0) {
				_state = "wait";
			}
		}
	}

	void SpawnMonster (JSONNode entity)
	{
		// Falls back to the first monster when no name matches.
		GameObject model = monsters [0];
		foreach (GameObject item in monsters) {
			if (item.name == entity ["name"].Value) {
				model = item;
				break;
			}
		}

		GameObject instance;
		if (entity ["position"].Value == "left") {
			instance = Instantiate (model, _leftSpawner.transform.position, _leftSpawner.transform.rotation);
		} else {
			instance = Instantiate (model, _rightSpawner.transform.position, _rightSpawner.transform.rotation);
		}
		instance.GetComponent <MonsterStats> ().FromJson (entity ["stats"]);
		instance.transform.parent = _container.transform;
	}

	void StartWave ()
	{
		_currentWave = GameContext.currentLevel;
		_state = "spawning";
		string wave_name = _infos [_currentWave] ["name"];
		EventsManager.Trigger ("newwave", wave_name);

		_spawnTime.Clear ();
		_wave_time = 0;
		for (int i = 0; i < _infos [_currentWave] ["monsters"].Count; i++) {
			JSONNode entity = _infos [_currentWave] ["monsters"] [i];
			int it = 0;
			bool has_added = false;
			// Insertion sort that also drops duplicates: times 3, 1, 3 give the list [1, 3].
			foreach (float time in _spawnTime) {
				if (time > entity ["time"].AsFloat) {
					_spawnTime.Insert (it, entity ["time"].AsFloat);
					has_added = true;
					break;
				}
				else if (time == entity ["time"].AsFloat) {
					has_added = true;
					break;
				}
				it++;
			}
			if (!has_added) {
				_spawnTime.Add (entity ["time"].AsFloat);
			}
		}
	}

	void GetWavesInfos ()
	{
		string path = Path.Combine (Application.streamingAssetsPath, "infos.json");
		// Paths containing "://" are fetched with WWW in a coroutine, and local paths are read
		// synchronously.
		if (path.Contains ("://")) {
			StartCoroutine ("DownloadInfos", path);
		} else {
			InfosToJSON (File.ReadAllText (path));
		}
	}

	void InfosToJSON (string text)
	{
		_infos = JSON.Parse (text) ["waves"];
		_state = "loaded";
	}

	IEnumerator DownloadInfos (string path)
	{
		WWW www = new WWW (path);
		yield return www;
		InfosToJSON (www.text);
	}
}
