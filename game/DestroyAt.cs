/*
 * Destroys its object as soon as its position lies inside an axis-aligned box given by a corner
 * (limit) and a size (limitSize).
 */
using UnityEngine;

public class DestroyAt : MonoBehaviour
{
	public Vector3 limit;
	public Vector3 limitSize;
	// Use this for initialization
	void Start ()
	{
		// A negative size extends the box backward, so the range check stays min-to-max: limit.x 5
		// with size -2 becomes limit 3 with size 2.
		if (limitSize.x < 0) {
			limit.x += limitSize.x;
			limitSize.x = -limitSize.x;
		}
		if (limitSize.y < 0) {
			limit.y += limitSize.y;
			limitSize.y = -limitSize.y;
		}
		if (limitSize.z < 0) {
			limit.z += limitSize.z;
			limitSize.z = -limitSize.z;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (transform.position.x >= limit.x &&
			transform.position.x <= limit.x + limitSize.x &&
			transform.position.y >= limit.y &&
			transform.position.y <= limit.y + limitSize.y &&
			transform.position.z >= limit.z &&
			transform.position.z <= limit.z + limitSize.z) {
			Destroy(gameObject);
		}
	}
}
