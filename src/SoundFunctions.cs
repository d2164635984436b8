using UnityEngine;

/// <summary>
/// Plays one pooled sound from SoundObjectPool by its prefab name.
/// The sound pool needs one prefab (AudioSource + PooledSound) for each of these names, plus
/// "SoundVictory", "SoundDefeat" and "SoundBonus" that GameBehaviour plays itself.
/// </summary>
public static class SoundFunctions
{
	public static readonly string[] soundNames = {
		"SoundSelect", "SoundDeath1", "SoundDeath2", "SoundDeath3",
		"SoundMetalClang1", "SoundMetalClang2", "SoundMetalClang3",
		"SoundDoorOpen", "SoundDoorClose", "SoundExplosion", "SoundExplosionSmall",
		"SoundHeal", "SoundHitMetal", "SoundNinjaX", "SoundRogueDissapear"
	};

	public static void PlaySelect ()
	{
		Play("SoundSelect");
	}

	public static void PlayDeathRandom ()
	{
		// Range with ints excludes its upper bound: 1 to 3.
		Play("SoundDeath" + Random.Range(1, 4));
	}

	public static void PlayMetalClangRandom ()
	{
		Play("SoundMetalClang" + Random.Range(1, 4));
	}

	public static void PlayDoorOpen ()
	{
		Play("SoundDoorOpen");
	}

	public static void PlayDoorClose ()
	{
		Play("SoundDoorClose");
	}

	public static void PlayExplosion ()
	{
		Play("SoundExplosion");
	}

	public static void PlayExplosionSmall ()
	{
		Play("SoundExplosionSmall");
	}

	public static void PlayHeal ()
	{
		Play("SoundHeal");
	}

	public static void PlayHitMetal ()
	{
		Play("SoundHitMetal");
	}

	public static void PlayNinjaX ()
	{
		Play("SoundNinjaX");
	}

	public static void PlayRogueDissapear ()
	{
		Play("SoundRogueDissapear");
	}

	private static void Play (string soundName)
	{
		PooledSound sound = SoundObjectPool.instance.GetObjectForType(soundName, false).GetComponent<PooledSound>();
		sound.PlayOnce();
	}
}
