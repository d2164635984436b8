/*
 * Runs a ranged attacker for one side. Every sixth unpaused frame it scans a sphere for the
 * opposing side's units and base. When it finds a target, a coroutine winds up for 10 unpaused
 * frames and waits a cooldown set by attackSpeed. It then re-picks the nearest target from the
 * same scan and fires a pooled necro projectile at that unit or at the enemy base. Run,
 * FindClosestEnemy and AttackEnemy share hitColliders, closestEnemy and attackBase, and
 * coroutineRunning keeps it to one cycle at a time.
 */
using UnityEngine;
using System.Collections;

public class UnitNecromancerAttackBehaviour : MonoBehaviour
{
	public UnitCommonBehaviour unit;
	
	/// <summary>
	/// True while AttackEnemy runs, which stops Run from starting a second cycle.
	/// </summary>
	private bool coroutineRunning;

	private Collider[] hitColliders;

	public float attackRadius;

	private UnitCommonBehaviour closestEnemy;

	private bool attackBase;

	/// <summary>
	/// Run fires once every six unpaused frames: five decrements, then a reset and a run.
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
		// While IsInsideBase(9) returns true, no scan or state change happens.
		if (unit.isActive && unit.currentState != unit.dying && ! unit.IsInsideBase(9))
		{
			if (unit.isPlayer1)
			{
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
			
			// The unit walks when nothing is targeted; otherwise a cycle starts unless one is
			// already running.
			if (closestEnemy == null && ! attackBase)
			{
				unit.currentState = unit.walking;
			}
			else if (! coroutineRunning)
			{
				StartCoroutine(AttackEnemy());
			}
		}
	}
	
	private void FindClosestEnemy(Collider[] enemies)
	{
		// Anything farther than 1000 is ignored, and both results are reset so nothing carries
		// over from the last call.
		float closestDistance = 1000f;
		closestEnemy = null;
		attackBase = false;
		
		// Iterates the field, which is the array both callers pass as the argument.
		for (int i = 0; i < hitColliders.Length; i++)
		{
			if (hitColliders[i].GetComponent<UnitCommonBehaviour>() != null)
			{
				// Find closest enemy in the closest lines as Necro, that is in range and that has hp > 0 and is to the
				// enemy side
				if (closestEnemy == null)
				{
					if ((unit.theTransform.position - hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position).magnitude < closestDistance &&
						hitColliders[i].GetComponent<UnitCommonBehaviour>().line >= unit.line - 1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().line <= unit.line + 1 &&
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
					if ((unit.theTransform.position - hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position).magnitude < closestDistance &&
						hitColliders[i].GetComponent<UnitCommonBehaviour>().line >= unit.line - 1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().line <= unit.line + 1 &&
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
			
			// A nearer base collider replaces any unit and clears closestEnemy; a nearer unit
			// later clears attackBase, so at most one of the two is set on return.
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
		
		// A wind-up of 10 unpaused frames comes before the attacking state.
		while (currentFrame < 10f)
		{
			yield return null;
			
			if (! GameBehaviour.instance.isPaused)
			{
				currentFrame += 1;
			}
		}
		
		if (unit.currentState != unit.dying)
		{
			unit.currentState = unit.attacking;
		}
		currentFrame = 0f;
		
		// attackSpeed is added per unpaused frame until it reaches 600, so attackSpeed 25 gives 24
		// frames; it must be positive to finish.
		while (currentFrame < 600f)
		{
			yield return null;
			
			if (! GameBehaviour.instance.isPaused)
			{
				currentFrame += unit.attackSpeed;
			}
		}
		
		// Skipped if the state changed during the waits, for example to dying, or if the unit went
		// inactive.
		if (unit.currentState == unit.attacking && unit.isActive)
		{
			// Find closest enemy in the closest lines as Necro, that is in range and that has hp > 0 and is to the enemy side
			FindClosestEnemy(hitColliders);
			
			if (closestEnemy != null)
			{
				unit.currentState = unit.releasingAttack;
				
				if (! attackBase)
				{
					// The projectile receives the chosen unit, the damage and the side; no damage
					// is applied here.
					NecroProjectileBehaviour projectile = UnitObjectPool.instance.GetObjectForType("NecroProjectile", false).GetComponent<NecroProjectileBehaviour>();
					projectile.ShootUnit(unit.theTransform.position, closestEnemy, unit.damage, unit.isPlayer1);
				}
			}
			else if (attackBase)
			{
				unit.currentState = unit.releasingAttack;
				NecroProjectileBehaviour projectile = UnitObjectPool.instance.GetObjectForType("NecroProjectile", false).GetComponent<NecroProjectileBehaviour>();
				
				if (unit.isPlayer1)
				{
					// Aims at the fixed enemy base x at the unit's own height.
					projectile.ShootBase(unit.theTransform.position, new Vector3(Constants.baseP2X, unit.theTransform.position.y, 0), unit.damage, unit.isPlayer1);
				}
				else
				{
					projectile.ShootBase(unit.theTransform.position, new Vector3(Constants.baseP1X, unit.theTransform.position.y, 0), unit.damage, unit.isPlayer1);
				}
			}
			else
			{
				// The latest scan holds no valid target, so the unit returns to walking.
				unit.currentState = unit.walking;
			}
		}
		
		coroutineRunning = false;
	}
}
