/*
 * Turns this object toward Target each LateUpdate, instantly or by slerping deltaTime*damping of
 * the remaining angle, so larger damping turns faster.
 */
using UnityEngine;

public class LookAtTargetController : MonoBehaviour
{

	public Transform Target;
	public bool smooth = true;
	public float damping = 6.0f;

	void Start()
	{

	}

	void LateUpdate()
	{

		if (Target != null)
		{
			if (smooth)
			{
				Quaternion lookAtRotation = Quaternion.LookRotation(Target.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, lookAtRotation, Time.deltaTime * damping);
			}
			else
				transform.LookAt(Target);
		}
	}
}
