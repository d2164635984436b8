/*
 * Runs unit combat scenarios in a live campaign scene and judges each outcome by hit points, unit
 * states, positions, base HP, gold and projectile pool counts. Every test first calls
 * World.Campaign() and then puts units in lanes with Place (a pooled unit of either side) or Dummy
 * (a player 2 Defender held at speed 0). It then advances the engine with World.Frames or with
 * Until, which calls Engine.Step until a condition holds or a frame limit runs out. Units are
 * taken from and given back to UnitObjectPool.instance, and GameBehaviour.instance holds the gold,
 * base HP and pause flag the tests read.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Unit combat in a live Game scene (campaign, mission 1, the computer opponent kept out).
// The medium field: player 2's base at x 464 (444..484), lanes at y 155..315.
public class CombatTests
{
	/// <summary>
	/// The two shooter tests that use both arrays pair Shooters[i] with Projectiles[i] by the same
	/// index, so the arrays must keep the same length and order.
	/// </summary>
	static readonly string[] Shooters = { "Axeman", "IceMage", "Necromancer", "Ninja", "Pyromancer" };
	static readonly string[] Projectiles = { "Axe", "IceProjectile", "NecroProjectile", "Shuriken", "FireBall" };

	/// <summary>
	/// Takes a unit of the named type from the shared pool and activates it at once in the given
	/// lane and x, then hands back the UnitCommonBehaviour the tests read.
	/// </summary>
	static UnitCommonBehaviour Place(string unitName, int line, bool player1, float x)
	{
		UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType(unitName, false).GetComponent<UnitCommonBehaviour>();
		unit.ActivateInPlace(line, player1, x);
		return unit;
	}

	// A player 2 Defender (300 HP) that stands where it is put.
	static UnitCommonBehaviour Dummy(int line, float x)
	{
		UnitCommonBehaviour unit = UnitObjectPool.instance.GetObjectForType("Defender", false).GetComponent<UnitCommonBehaviour>();
		// Zeroed before ActivateInPlace, so the distances a test sets up, such as 20 or 30 ahead
		// of an attacker, stay fixed while it waits for hits.
		unit.speed = 0f;
		unit.ActivateInPlace(line, false, x);
		return unit;
	}

	// Runs frames until the condition holds; false if it never did within the limit.
	static bool Until(Func<bool> condition, int maxFrames)
	{
		// The condition is checked before each step, so one that already holds costs no frame; the
		// check after the loop counts the state after the last step, and at most maxFrames steps
		// run.
		for (int i = 0; i < maxFrames; i++)
		{
			if (condition())
			{
				return true;
			}
			Engine.Step();
		}
		return condition();
	}

	[Fact]
	public void MeleeHitsTheEnemyInItsLaneButNotOneInTheNextLane()
	{
		World.Campaign();
		UnitCommonBehaviour swordsman = Place("Swordsman", 3, true, 0f);
		// Same lane and 20 ahead; the other-lane swordsman stands at the same x, so lane, not
		// distance, decides whether it is hit.
		UnitCommonBehaviour sameLane = Dummy(3, 20f);
		// Walks past the swordsman one lane below, inside its attack radius.
		UnitCommonBehaviour otherLane = Place("Swordsman", 2, false, 20f);
		World.Frames(100);
		Assert.True(sameLane.currentHp < sameLane.hpMax);
		Assert.Equal(otherLane.hpMax, otherLane.currentHp);
		// Compares against the unit's own attacking value rather than a fixed number.
		Assert.Equal(swordsman.attacking, swordsman.currentState);
	}

	[Fact]
	public void MinerMinesTheGoldDepositItStandsOn()
	{
		World.Campaign();
		GameBehaviour game = GameBehaviour.instance;
		// Gold is read after World.Campaign, so only what each side earns in the next 60 frames is
		// compared.
		int p1 = game.currentGoldP1;
		int p2 = game.currentGoldP2;
		// The small deposit near player 1's base, lane 2.
		Place("GoldMiner", 2, true, Constants.baseP1X + 50);
		World.Frames(60);
		// Both sides earn the same steady gold; only player 1 mines.
		Assert.True(game.currentGoldP1 - p1 > game.currentGoldP2 - p2);
	}

	[Fact]
	public void EachShooterHitsTheUnitAheadOnceAndItsProjectileReturnsToThePool()
	{
		for (int i = 0; i < Shooters.Length; i++)
		{
			World.Campaign();
			// Near the enemy base (the Ninja starts shooting there), the unit nearer than the base.
			UnitCommonBehaviour shooter = Place(Shooters[i], 3, true, Constants.baseP2X - 60);
			UnitCommonBehaviour target = Dummy(3, Constants.baseP2X - 24);
			Assert.True(Until(delegate { return target.currentHp < target.hpMax; }, 150), Shooters[i] + " never hit");
			// The wait stops on the first frame the dummy is hurt, so it must have lost exactly
			// one shot's damage, and the base must still be at full HP.
			Assert.Equal(target.hpMax - shooter.damage, target.currentHp);
			Assert.Equal(GameBehaviour.instance.p2BaseHpMax, GameBehaviour.instance.p2BaseCurrentHp);
			// This is checked in the same frame the hit shows, so the projectile must already be
			// back in its pool (count 5), not frames later.
			Assert.Equal(5, World.Pooled(UnitObjectPool.instance, Projectiles[i]));
		}
	}

	[Fact]
	public void EachShooterHitsTheEnemyBaseAndItsProjectileReturnsToThePool()
	{
		for (int i = 0; i < Shooters.Length; i++)
		{
			World.Campaign();
			GameBehaviour game = GameBehaviour.instance;
			UnitCommonBehaviour shooter = Place(Shooters[i], 3, true, Constants.baseP2X - 60);
			// With no unit in the lane, the base is the only target, and the wait ends on its
			// first damage.
			Assert.True(Until(delegate { return game.p2BaseCurrentHp < game.p2BaseHpMax; }, 150), Shooters[i] + " never hit the base");
			// Exactly one shot's damage: a second shot landing in the same window would fail this.
			Assert.Equal(game.p2BaseHpMax - shooter.damage, game.p2BaseCurrentHp);
			Assert.Equal(5, World.Pooled(UnitObjectPool.instance, Projectiles[i]));
		}
	}

	[Fact]
	public void ProjectileStandsStillWhileTheGameIsPaused()
	{
		World.Campaign();
		UnitCommonBehaviour target = Dummy(3, 100f);
		AxeProjectileBehaviour axe = UnitObjectPool.instance.GetObjectForType("Axe", false).GetComponent<AxeProjectileBehaviour>();
		// Fired from x 0 at lane 3's y at a target 100 away; the 10f is the damage checked at the
		// end as hpMax - 10.
		axe.ShootUnit(new Vector3(0f, Constants.base3Y, 0f), target, 10f, true);
		// One step puts the axe in flight before its position is recorded.
		Engine.Step();
		Vector3 inFlight = axe.transform.position;
		GameBehaviour.instance.isPaused = true;
		World.Frames(30);
		// Vector3 == only allows a squared distance below 1e-10, so any real movement during the
		// 30 paused frames fails.
		Assert.Equal(inFlight, axe.transform.position);
		Assert.Equal(target.hpMax, target.currentHp);
		GameBehaviour.instance.isPaused = false;
		// Once unpaused, the axe must land within 30 frames and deal exactly the 10 it was fired
		// with.
		Assert.True(Until(delegate { return target.currentHp < target.hpMax; }, 30));
		Assert.Equal(target.hpMax - 10f, target.currentHp);
	}

	[Fact]
	public void NinjaAndPyromancerStillShootWhenABaseIsListedAfterTheirTarget()
	{
		foreach (string shooterName in new string[] { "Ninja", "Pyromancer" })
		{
			World.Campaign();
			UnitCommonBehaviour shooter = Place(shooterName, 3, true, Constants.baseP2X - 60);
			UnitCommonBehaviour target = Dummy(3, Constants.baseP2X - 24);
			// The base rebuilt after the pooled units, so the overlap lists it after the target.
			GameObject.Find("Player2Base").SetActive(false);
			// Deactivating the original leaves this object, created after the pooled units, as the
			// only active Player2Base.
			GameObject lateBase = new GameObject("Player2Base");
			lateBase.layer = Constants.player2BaseLayer;
			lateBase.transform.position = new Vector3(Constants.baseP2X, Scenes.LanesCentreY, 0f);
			// A 40 by 200 collider centred on baseP2X and the lanes' centre y.
			lateBase.AddComponent<BoxCollider>().size = new Vector3(40f, 200f, 10f);

			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			// Debug.LogException writes "Exception in ..." to standard output, so capturing
			// Console.Out shows whether the shooter's frame code threw; the finally block restores
			// the console even if Until throws.
			Console.SetOut(log);
			try
			{
				// The wait's result is ignored here; the damage check below catches a shot that
				// never landed.
				Until(delegate { return target.currentHp < target.hpMax; }, 150);
			}
			finally
			{
				Console.SetOut(console);
			}
			Assert.DoesNotContain("Exception in", log.ToString());
			Assert.Equal(target.hpMax - shooter.damage, target.currentHp);
		}
	}

	[Fact]
	public void ShooterPrefersTheNearerBaseToAFartherUnitListedAfterIt()
	{
		foreach (string shooterName in Shooters)
		{
			World.Campaign();
			GameBehaviour game = GameBehaviour.instance;
			Place(shooterName, 3, true, Constants.baseP2X - 60);
			// Behind the base's centre: 70 away, the base 60, and the overlap lists the base first.
			UnitCommonBehaviour farther = Dummy(3, Constants.baseP2X + 10);
			// The wait ends on the base's first damage, and farther must still be at full HP, so
			// the shot went to the base.
			Assert.True(Until(delegate { return game.p2BaseCurrentHp < game.p2BaseHpMax; }, 150), shooterName + " never hit the base");
			Assert.Equal(farther.hpMax, farther.currentHp);
		}
	}

	[Fact]
	public void MeleeAndMinerKeepOneAttackRateWhenANewEnemyComesDuringTheCooldown()
	{
		foreach (string attackerName in new string[] { "Swordsman", "GoldMiner" })
		{
			World.Campaign();
			UnitCommonBehaviour attacker = Place(attackerName, 5, true, 0f);
			UnitCommonBehaviour first = Dummy(5, 15f);
			Assert.True(Until(delegate { return first.currentHp < first.hpMax; }, 150));
			// Gone during the cooldown; the next scan finds nothing, then a new enemy comes.
			UnitObjectPool.instance.PoolObject(first.gameObject);
			World.Frames(6);
			// Read after the wait, so the new dummy is 20 ahead wherever the attacker has ended
			// up.
			UnitCommonBehaviour second = Dummy(5, attacker.theTransform.position.x + 20f);
			// The old cooldown ends, one swing without damage, then a hit every 40 to 45 frames (attack speed 15).
			World.Frames(200);
			// The bounds are in damage: between three and four hits' worth over the 200 frames.
			Assert.InRange(second.hpMax - second.currentHp, 3 * attacker.damage, 4 * attacker.damage);
		}
	}

	[Fact]
	public void ShooterKilledDuringItsWindUpStaysDying()
	{
		foreach (string shooterName in new string[] { "Axeman", "IceMage", "Necromancer", "Pyromancer", "Demon" })
		{
			World.Campaign();
			UnitCommonBehaviour shooter = Place(shooterName, 3, true, 0f);
			Dummy(3, 30f);
			// The scan on the sixth frame starts a ten-frame wind-up.
			World.Frames(8);
			// After 8 frames the ten-frame wind-up that began on frame six is still running, and a
			// hit of hpMax kills the shooter inside it.
			shooter.TakeDamage(shooter.hpMax);
			// The 20 further frames run past frame 16, where the wind-up would have ended, so the
			// state is checked after that point.
			World.Frames(20);
			Assert.Equal(shooter.dying, shooter.currentState);
		}
	}

	[Fact]
	public void PyromancerWhoseTargetDiesDuringTheReleaseShootsTheNextEnemy()
	{
		World.Campaign();
		UnitCommonBehaviour pyromancer = Place("Pyromancer", 3, true, 0f);
		UnitCommonBehaviour target = Dummy(3, 30f);
		// Waits for the release state itself, so the kill lands while the fireball is being
		// released.
		Assert.True(Until(delegate { return pyromancer.currentState == pyromancer.releasingAttack; }, 150));
		// Killed by another unit before the fireball leaves: the next scans find nothing.
		target.TakeDamage(target.hpMax);
		World.Frames(20);
		// 40 ahead of the pyromancer's current x; it must be hit within 150 frames.
		UnitCommonBehaviour next = Dummy(3, pyromancer.theTransform.position.x + 40f);
		Assert.True(Until(delegate { return next.currentHp < next.hpMax; }, 150));
	}

	[Fact]
	public void DemonFireCircleBurnsEveryEnemyAroundItAtOnce()
	{
		World.Campaign();
		UnitCommonBehaviour demon = Place("Demon", 3, true, 0f);
		// Lanes 3, 2 and 4 at the same x, one on each side of the demon's lane.
		UnitCommonBehaviour[] enemies = { Dummy(3, 30f), Dummy(2, 30f), Dummy(4, 30f) };
		Assert.True(Until(delegate { return enemies[0].currentHp < enemies[0].hpMax; }, 150));
		// The wait stops on the first frame lane 3's enemy is hurt, so each enemy having lost
		// exactly one damage means all three burned in that same frame, once.
		foreach (UnitCommonBehaviour enemy in enemies)
		{
			Assert.Equal(enemy.hpMax - demon.damage, enemy.currentHp);
		}
	}

	[Fact]
	public void PriestHealsAHurtAlly()
	{
		World.Campaign();
		UnitCommonBehaviour priest = Place("Priest", 3, true, 0f);
		UnitCommonBehaviour ally = Place("Defender", 3, true, 30f);
		// Takes 100 of the Defender's 300 HP, which leaves room for a heal.
		ally.TakeDamage(100f);
		float hurt = ally.currentHp;
		Assert.True(Until(delegate { return ally.currentHp > hurt; }, 150));
		// The wait stops on the first rise, so the gain must equal one healValue.
		Assert.Equal(hurt + priest.GetComponent<UnitPriestHealBehaviour>().healValue, ally.currentHp);
	}

	[Fact]
	public void RogueJumpsEightyForwardOnFirstTouchingAnEnemyInItsLane()
	{
		World.Campaign();
		UnitCommonBehaviour rogue = Place("Rogue", 3, true, 0f);
		Dummy(3, 25f);
		// Emerging, it stands; the evade comes on the first frame it walks while touching.
		Assert.True(Until(delegate { return rogue.theTransform.position.x > 40f; }, 60));
		// Until stops at the first check after the step that took it past 40; 80 to 84 is the
		// eighty-unit jump from near x 0 plus a little walking.
		Assert.InRange(rogue.theTransform.position.x, 80f, 84f);
	}

	[Fact]
	public void NinjaAssassinatesTheFirstEnemyItTouchesInItsLaneAndJumps()
	{
		World.Campaign();
		UnitCommonBehaviour ninja = Place("Ninja", 3, true, 0f);
		UnitCommonBehaviour enemy = Dummy(3, 25f);
		Assert.True(Until(delegate { return ninja.theTransform.position.x > 40f; }, 60));
		// The assassination damage is read from a component among the ninja's children, and the
		// enemy must have lost exactly that amount.
		Assert.Equal(enemy.hpMax - ninja.GetComponentInChildren<UnitNinjaAssassinateBehaviour>().assassinateDamage, enemy.currentHp);
		Assert.InRange(ninja.theTransform.position.x, 80f, 84f);
	}

	[Fact]
	public void MadBomberExplodesDamagingEnemiesAndDies()
	{
		World.Campaign();
		UnitCommonBehaviour bomber = Place("MadBomber", 3, true, 0f);
		// Lanes 3 and 2, both 25 ahead of the bomber.
		UnitCommonBehaviour[] enemies = { Dummy(3, 25f), Dummy(2, 25f) };
		World.Frames(10);
		foreach (UnitCommonBehaviour enemy in enemies)
		{
			// After 10 frames each enemy has lost exactly bomber.damage: one blast hits both.
			Assert.Equal(enemy.hpMax - bomber.damage, enemy.currentHp);
		}
		Assert.Equal(bomber.dying, bomber.currentState);
		// Then, within 200 frames, the bomber's GameObject must be deactivated.
		Assert.True(Until(delegate { return !bomber.gameObject.activeSelf; }, 200));
	}

	[Fact]
	public void IceHitUnitWalksSlowerThenRecovers()
	{
		World.Campaign();
		UnitCommonBehaviour mage = Place("IceMage", 3, true, 0f);
		UnitCommonBehaviour target = Place("Swordsman", 3, false, 110f);
		Assert.True(Until(delegate { return target.currentHp < target.hpMax; }, 150));
		// No second bolt while it recovers.
		UnitObjectPool.instance.PoolObject(mage.gameObject);
		float x = target.theTransform.position.x;
		// x is read before and after one step; the target walks toward lower x, so the difference
		// is positive.
		Engine.Step();
		// While slowed, a step is 0.025 times speed, to three decimal places.
		Assert.Equal(0.025f * target.speed, x - target.theTransform.position.x, 3);
		World.Frames(35);
		x = target.theTransform.position.x;
		Engine.Step();
		// After 35 more frames a step is 0.1 times speed, four times the slowed step.
		Assert.Equal(0.1f * target.speed, x - target.theTransform.position.x, 3);
	}

	[Fact]
	public void UnitKilledByNecroBoltRisesAsAWalkingSkeletonOfTheNecromancersSide()
	{
		World.Campaign();
		Place("Necromancer", 3, true, 0f);
		UnitCommonBehaviour victim = Dummy(3, 100f);
		// Leaves 5 HP, so the first bolt doing 5 or more kills it.
		victim.TakeDamage(victim.hpMax - 5f);
		Assert.True(Until(delegate { return victim.currentHp <= 0f; }, 150));
		UnitCommonBehaviour skeleton = null;
		// FindObjectsOfType skips objects that are not active in the hierarchy; isActive filters
		// further, and the last match wins.
		foreach (UnitCommonBehaviour unit in UnityEngine.Object.FindObjectsOfType<UnitCommonBehaviour>())
		{
			if (unit.unitName == "Skeleton" && unit.isActive)
			{
				skeleton = unit;
			}
		}
		Assert.NotNull(skeleton);
		Assert.True(skeleton.isPlayer1);
		Assert.Equal(3, skeleton.line);
		// The skeleton rises at the victim's x rounded to a whole number.
		Assert.Equal(Mathf.RoundToInt(victim.theTransform.position.x), skeleton.theTransform.position.x);
		Assert.Equal(skeleton.emerging, skeleton.currentState);
		float x = skeleton.theTransform.position.x;
		World.Frames(30);
		Assert.Equal(skeleton.walking, skeleton.currentState);
		// x grows, the way the player 1 units in these tests advance.
		Assert.True(skeleton.theTransform.position.x > x);
	}
}
