using UnityEngine;

/// <summary>
/// The pool of sounds (PooledSound objects): EtcObjectPool under its own name and instance.
/// </summary>
public class SoundObjectPool : EtcObjectPool
{
	public static new SoundObjectPool instance { get; private set; }

	// Hides the base's OnEnable, so EtcObjectPool.instance stays the etc pool.
	void OnEnable ()
	{
		instance = this;
	}
}
