using UnityEngine;

/// <summary>
/// The vehicle's arrow: it turns toward its target, which is LookAtTargetController's Target.
/// </summary>
public class Arrowm : LookAtTargetController
{
	public Transform target
	{
		get { return Target; }
		set { Target = value; }
	}
}
