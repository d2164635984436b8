/*
 * Each test starts a fresh scene through World, takes an object from a pool through game code or
 * directly, advances frames and counts what waits in the pool with World.Pooled. The counts go
 * from 4 while an object is out to 5 once it has deactivated, so each pool checked here holds five
 * of that object at rest. The effects test also sets GameBehaviour.instance.isPaused, which holds
 * back the return until it is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The pools, pooled sounds, the floating gold text and pooled effects, in live scenes.
public class PoolTests
{
	[Fact]
	public void LocalGoldShowsRisingPlusTextThatReturnsToThePoolAndOtherSidesGoldShowsNone()
	{
		// Campaign deactivates the computer's mission routines, so any gold text that appears
		// comes from the AddGold calls below.
		World.Campaign();
		EtcObjectPool pool = EtcObjectPool.instance;
		Vector3 at = new Vector3(-190f, 198f, 0f);
		// With true, 7 gold shows "+7"; the same call with false at the end shows nothing.
		GameBehaviour.instance.AddGold(true, 7, at);
		AddGoldTextPooled text = World.Get<AddGoldTextPooled>();
		Assert.NotNull(text);
		Assert.Equal("+7", text.GetComponent<Text>().text);
		// Taking the text leaves four of the five in the pool.
		Assert.Equal(4, World.Pooled(pool, "AddGoldText"));
		// After 10 frames the text has risen above its start y of 198 and is still shown; by 50
		// frames it has deactivated and rejoined the pool.
		World.Frames(10);
		Assert.True(text.transform.position.y > at.y);
		Assert.True(text.gameObject.activeSelf);
		World.Frames(40);
		Assert.False(text.gameObject.activeSelf);
		Assert.Equal(5, World.Pooled(pool, "AddGoldText"));

		// No text object exists afterwards and the count stays 5, so nothing was taken from the
		// pool.
		GameBehaviour.instance.AddGold(false, 7, at);
		Assert.Null(World.Get<AddGoldTextPooled>());
		Assert.Equal(5, World.Pooled(pool, "AddGoldText"));
	}

	[Fact]
	public void SoundPlayedThroughSoundFunctionsReturnsToItsPoolWhenItEnds()
	{
		World.Menu();
		// PlaySelect takes the pooled "SoundSelect" object and starts its AudioSource, leaving
		// four in the pool.
		SoundFunctions.PlaySelect();
		PooledSound sound = World.Get<PooledSound>();
		Assert.Equal("SoundSelect", sound.name);
		Assert.True(sound.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(4, World.Pooled(SoundObjectPool.instance, "SoundSelect"));
		// The sound is still active after 10 frames and back in its pool after 25, once its clip
		// has ended.
		World.Frames(10);
		Assert.True(sound.gameObject.activeSelf);
		World.Frames(15);
		Assert.False(sound.gameObject.activeSelf);
		Assert.Equal(5, World.Pooled(SoundObjectPool.instance, "SoundSelect"));
	}

	[Fact]
	public void PooledEffectsReturnWhenTheirAnimationOrParticlesStopButNotWhilePaused()
	{
		World.Campaign();
		EtcObjectPool pool = EtcObjectPool.instance;
		Vector3 at = new Vector3(0f, 235f, 0f);
		// Both effects are taken straight from the pool and played at a world point with no
		// parent.
		PooledAnimationFXCommonManager hit = pool.GetObjectForType("HitBase", false).GetComponent<PooledAnimationFXCommonManager>();
		hit.PlayOnceNoParent(at);
		ParticleSystemCommonManager barrel = pool.GetObjectForType("BarrelExplosion", false).GetComponent<ParticleSystemCommonManager>();
		barrel.PlayOnceNoParent(at);
		World.Frames(5);
		Assert.True(hit.gameObject.activeSelf);
		Assert.True(barrel.gameObject.activeSelf);

		// Both end while the game is paused (clip 12 frames, particles 20), and wait for it.
		GameBehaviour.instance.isPaused = true;
		// Thirty frames outlast both effects, so the animator and the particles have stopped, yet
		// neither object returns while the game is paused.
		World.Frames(30);
		Assert.False(hit.GetComponent<tk2dSpriteAnimator>().Playing);
		Assert.True(barrel.GetComponent<ParticleSystem>().isStopped);
		Assert.True(hit.gameObject.activeSelf);
		Assert.True(barrel.gameObject.activeSelf);

		GameBehaviour.instance.isPaused = false;
		// A single step after unpausing is enough for both effects to deactivate and bring their
		// pools back to five.
		Engine.Step();
		Assert.False(hit.gameObject.activeSelf);
		Assert.False(barrel.gameObject.activeSelf);
		Assert.Equal(5, World.Pooled(pool, "HitBase"));
		Assert.Equal(5, World.Pooled(pool, "BarrelExplosion"));
	}

	[Fact]
	public void EachPoolKeepsItsOwnInstance()
	{
		World.Campaign();
		// GameObject.Find sees only active objects, so each pool object is live in the scene and
		// its static instance is the component on that object.
		Assert.Same(GameObject.Find("UnitObjectPool").GetComponent<UnitObjectPool>(), UnitObjectPool.instance);
		Assert.Same(GameObject.Find("SoundObjectPool").GetComponent<SoundObjectPool>(), SoundObjectPool.instance);
		// The runtime type must be exactly EtcObjectPool, not a type derived from it.
		Assert.Equal(typeof(EtcObjectPool), EtcObjectPool.instance.GetType());
		Assert.Same(GameObject.Find("EtcObjectPool").GetComponent<EtcObjectPool>(), EtcObjectPool.instance);
	}
}
