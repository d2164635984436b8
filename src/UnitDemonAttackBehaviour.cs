/*
 * Runs an area attacker for one side. Every sixth unpaused frame it scans a sphere for the
 * opposing side's units and base and picks the nearest valid target. It then runs a coroutine that
 * winds up, waits out a cooldown, re-picks a target from the same scan and damages every enemy
 * inside a fire circle around itself. Run, FindClosestEnemy and AttackEnemy share hitColliders,
 * closestEnemy and attackBase, and coroutineRunning allows only one attack cycle at a time. When
 * the unit enters its dying state, a fire explosion plays once.
 */
using UnityEngine;
using System.Collections;

public class UnitDemonAttackBehaviour : MonoBehaviour
{
	public UnitCommonBehaviour unit;
	
	/// <summary>
	/// True for the whole of AttackEnemy, so Run never starts a second overlapping cycle.
	/// </summary>
	private bool coroutineRunning;
	
	/// <summary>
	/// Result of the latest Run scan; AttackEnemy re-picks its target from this array after the
	/// cooldown instead of querying physics again.
	/// </summary>
	private Collider[] hitColliders;
	
	public float attackRadius;
	
	public float fireCircleRadius;
	
	private UnitCommonBehaviour closestEnemy;
	
	private bool attackBase;
	
	/// <summary>
	/// Makes the death effect play once per death; it is cleared whenever the unit is back in its
	/// normal branch.
	/// </summary>
	private bool playedDeadParticleEffect;
	
	/// <summary>
	/// Countdown 5,4,3,2,1,0, and Run fires on the next frame, so Run happens once every six
	/// unpaused frames.
	/// </summary>
	private int cont = 5;
	
	// Update is called once per frame
	void Update ()
	{
		if (! GameBehaviour.instance.isPaused)
		{
			if (cont > 0)
			{
				cont--;
			}
			else
			{
				cont = 5;
				Run();
			}
		}
	}
	
	private void Run()
	{
		if (unit.isActive && unit.currentState != unit.dying && ! unit.IsInsideBase(9))
		{
			playedDeadParticleEffect = false;
			
			if (unit.isPlayer1)
			{
				// Player 1 looks for player 2 hurt boxes and base, and player 2 does the reverse
				// below, so the unit's own side never appears in the result.
				hitColliders = Physics.OverlapSphere(unit.theTransform.position, attackRadius, Constants.player2HurtBoxLayerMask | Constants.player2BaseLayerMask);
			}
			else
			{
				hitColliders = Physics.OverlapSphere(unit.theTransform.position, attackRadius, Constants.player1HurtBoxLayerMask | Constants.player1BaseLayerMask);
			}
			
			if (hitColliders.Length > 0)
			{
				FindClosestEnemy(hitColliders);
			}
			else
			{
				closestEnemy = null;
				attackBase = false;
			}
			
			// With no target the unit walks on; with a target a cycle starts only if none is
			// running, otherwise the running one continues.
			if (closestEnemy == null && ! attackBase)
			{
				unit.currentState = unit.walking;
			}
			else if (! coroutineRunning)
			{
				StartCoroutine(AttackEnemy());
			}
		}
		else if (! playedDeadParticleEffect && unit.currentState == unit.dying)
		{
			// Reached when the normal branch fails and the unit is dying; the flag stops the
			// effect from repeating on later ticks.
			playedDeadParticleEffect = true;
			ParticleSystemCommonManager theParticleEffect = EtcObjectPool.instance.GetObjectForType("FireExplosionUnitSize", false).GetComponent<ParticleSystemCommonManager>();
			theParticleEffect.PlayOnceNoParent(GetComponent<Transform>().position + new Vector3(0, -30f, 0));
		}
	}
	
	private void FindClosestEnemy(Collider[] enemies)
	{
		// Anything farther than 1000, including a base, is never chosen; both results are cleared
		// first, so a stale target never survives a rescan.
		float closestDistance = 1000f;
		closestEnemy = null;
		attackBase = false;
		
		// Loops over the hitColliders field, which is the same array both callers pass as the
		// argument.
		for (int i = 0; i < hitColliders.Length; i++)
		{
			if (hitColliders[i].GetComponent<UnitCommonBehaviour>() != null)
			{
				// Find closest enemy in the same line as the Demon, that is in range and that has hp > 0 and is to the
				// enemy side
				if (closestEnemy == null)
				{
					// The first accepted unit needs no distance test, only the same line, hp above
					// 0 and a position ahead toward the enemy side (greater x for player 1,
					// smaller x for player 2).
					if (hitColliders[i].GetComponent<UnitCommonBehaviour>().line == unit.line &&
					    hitColliders[i].GetComponent<UnitCommonBehaviour>().currentHp > 0 &&
					    (
							(unit.isPlayer1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position.x > unit.theTransform.position.x) ||
							(! unit.isPlayer1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position.x < unit.theTransform.position.x)
						))
					{
						closestEnemy = hitColliders[i].GetComponent<UnitCommonBehaviour>();
			        	attackBase = false;
			        	closestDistance = (unit.theTransform.position - closestEnemy.theTransform.position).magnitude;
					}
				}
				else
				{
					// A later unit replaces the current one only when strictly nearer: with the
					// current at 120, a candidate at 90 wins and one at 120 does not.
					if ((unit.theTransform.position - hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position).magnitude < closestDistance &&
					    hitColliders[i].GetComponent<UnitCommonBehaviour>().line == unit.line &&
					    hitColliders[i].GetComponent<UnitCommonBehaviour>().currentHp > 0 &&
					    (
							(unit.isPlayer1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position.x > unit.theTransform.position.x) ||
							(! unit.isPlayer1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position.x < unit.theTransform.position.x)
						))
					{
						closestEnemy = hitColliders[i].GetComponent<UnitCommonBehaviour>();
			        	attackBase = false;
						closestDistance = (unit.theTransform.position - closestEnemy.theTransform.position).magnitude;
					}
				}
			}
			
			// A collider whose name contains Base competes on the same distance and clears
			// closestEnemy; a nearer unit later in the array clears attackBase again, so the two
			// are never both set on return.
			if (hitColliders[i].name.Contains("Base"))
			{
				if ((unit.theTransform.position - hitColliders[i].transform.position).magnitude < closestDistance)
				{
					attackBase = true;
					closestDistance = (unit.theTransform.position - hitColliders[i].transform.position).magnitude;
					closestEnemy = null;
				}
			}
		}
	}
	
	
	private IEnumerator AttackEnemy()
	{
		coroutineRunning = true;
		float currentFrame = 0f;
		
		// A wind-up of 10 unpaused frames comes before the attacking state; paused frames don't
		// count.
		while (currentFrame < 10f)
		{
			yield return null;
			
			if (! GameBehaviour.instance.isPaused)
			{
				currentFrame += 1;
			}
		}
		
		// A unit that died during the wind-up keeps its dying state.
		if (unit.currentState != unit.dying)
		{
			unit.currentState = unit.attacking;
		}
		currentFrame = 0f;
		
		// The cooldown adds attackSpeed per unpaused frame until it reaches 600, so attackSpeed 20
		// gives 30 frames; attackSpeed must be positive for the loop to end.
		while (currentFrame < 600f)
		{
			yield return null;
			
			if (! GameBehaviour.instance.isPaused)
			{
				currentFrame += unit.attackSpeed;
			}
		}
		
		// If the state changed during the waits, for example to dying, no hit lands.
		if (unit.currentState == unit.attacking && unit.isActive)
		{
			// Find closest enemy in the same line as the Demon, that is in range and that has hp > 0 and is to the
			// enemy side
			FindClosestEnemy(hitColliders);
			
			// The target is re-picked from the latest scan, so a unit that died or left the line
			// during the cooldown is dropped.
			if (closestEnemy != null)
			{
				unit.currentState = unit.releasingAttack;
				if (! attackBase)
				{
					Impact();
				}
			}
			else if (attackBase)
			{
				unit.currentState = unit.releasingAttack;
				Impact();
			}
			else
			{
				unit.currentState = unit.walking;
			}
		}
		
		// Cleared last, so the next Run tick may start a new cycle.
		coroutineRunning = false;
	}	
	
	
	/// <summary>
	/// Damages every enemy unit and base collider within fireCircleRadius of the demon, whatever
	/// their line or hp, not only the chosen target.
	/// </summary>
	private void Impact()
	{
	
			PooledAnimationFXCommonManager theExplosionParticle = EtcObjectPool.instance.GetObjectForType("FireCircle", false).GetComponent<PooledAnimationFXCommonManager>();
			theExplosionParticle.PlayOnceNoParent(unit.theTransform.position);
			
			ParticleSystemCommonManager theParticleEffect = EtcObjectPool.instance.GetObjectForType("FireCircleParticles", false).GetComponent<ParticleSystemCommonManager>();
			theParticleEffect.PlayOnceNoParent(unit.theTransform.position);
		
			SoundFunctions.PlayExplosionSmall();
		
			// This local array shadows the field, so the splash scan leaves the array that
			// AttackEnemy re-picks from unchanged.
			Collider[] hitColliders;
			
			if (unit.isPlayer1)
			{
				hitColliders = Physics.OverlapSphere(unit.theTransform.position, fireCircleRadius,
					Constants.player2HurtBoxLayerMask | Constants.player2BaseLayerMask);
			}
			else
			{
				hitColliders = Physics.OverlapSphere(unit.theTransform.position, fireCircleRadius,
					Constants.player1HurtBoxLayerMask | Constants.player1BaseLayerMask);
			}

			if (hitColliders.Length > 0)
			{
				
				for (int i = 0; i < hitColliders.Length; i++)
				{
					if (hitColliders[i].GetComponent<UnitCommonBehaviour>() != null)
					{
						hitColliders[i].GetComponent<UnitCommonBehaviour>().TakeDamage(unit.damage);
					}
					else if (hitColliders[i].name.Contains("Base"))
					{
						// Called once for each base collider in range, passing the attacker's
						// side.
						GameBehaviour.instance.BaseTakeDamage(unit.isPlayer1, unit.damage);
					}
				}
			}
	}
}
