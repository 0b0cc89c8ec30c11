/*
 * Turns this object so its forward axis points at the given world position.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
	public void Look(Vector3 dir)
	{
		transform.LookAt(dir);
	}
}
