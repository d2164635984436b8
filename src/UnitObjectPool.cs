using UnityEngine;

/// <summary>
/// The pool of units and projectiles: EtcObjectPool under its own name and instance.
/// </summary>
public class UnitObjectPool : EtcObjectPool
{
	public static new UnitObjectPool instance { get; private set; }

	// Hides the base's OnEnable, so EtcObjectPool.instance stays the etc pool.
	void OnEnable ()
	{
		instance = this;
	}

	public GameObject GetObjectForType (string objectType)
	{
		return GetObjectForType(objectType, false);
	}
}
