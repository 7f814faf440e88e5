// Stand-in for MouseLook from Unity's standard assets, written from its callers (PlayerController,
// ZombieSpawnController): each frame it turns its object by the mouse axes times the sensitivities,
// "Mouse X" about the vertical and "Mouse Y" about the horizontal.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
	public float sensitivityX = 5;
	public float sensitivityY = 5;

	public void Update()
	{
		transform.Rotate(-Input.GetAxis("Mouse Y") * sensitivityY, Input.GetAxis("Mouse X") * sensitivityX, 0);
	}
}
