/*
 * After the base update, deactivates the ray once it is more than 30 units from the origin.
 */
using UnityEngine;

public class GamaRayObject : BaseObject
{
	protected override void Update()
	{
		base.Update();
		if (transform.position.magnitude > 30f)
			gameObject.SetActive(false);
	}
}
