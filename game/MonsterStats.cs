using UnityEngine;
using SimpleJSON;

public class MonsterStats : MonoBehaviour
{
	public float max_hp = 10;
	public float current_hp = 10;
	public float power = 5;
	public float speed = 0.3f;
	public int gold = 1;

	/// <summary>
	/// Takes the wave plan's "stats" of this monster where given, and starts at full hp.
	/// </summary>
	public void FromJson (JSONNode stats)
	{
		if (stats ["hp"].Value != string.Empty) {
			max_hp = stats ["hp"].AsFloat;
		}
		if (stats ["power"].Value != string.Empty) {
			power = stats ["power"].AsFloat;
		}
		if (stats ["speed"].Value != string.Empty) {
			speed = stats ["speed"].AsFloat;
		}
		if (stats ["gold"].Value != string.Empty) {
			gold = (int)stats ["gold"].AsFloat;
		}
		current_hp = max_hp;
	}
}
