// Stand-in for AIFollow, the path-following script of a third-party pathfinding package, written
// from its callers (ZombieController, ZombieSpawnController): while it has a live target its path
// runs straight to it, and it walks its object along it on the ground at speed units a second.
using UnityEngine;

public class AIFollow : MonoBehaviour
{
	public Transform target;
	public float speed = 3;
	public Vector3[] path;

	public void Update()
	{
		if (target == null)
		{
			path = null;
			return;
		}
		var goal = target.position;
		goal.y = transform.position.y;
		path = new[] { transform.position, goal };
		transform.position = Vector3.MoveTowards(transform.position, goal, speed * Time.deltaTime);
	}
}
