/*
 * Runs a close-range worker that scans every sixth unpaused frame for enemy units, the enemy base
 * and gold deposits. While anything is in range, it runs one pass of AttackEnemies followed by a
 * cooldown. Each pass adds gold for every deposit in range and damages every enemy unit and base
 * collider. The first pass after a scan that found nothing deals no damage.
 */
using UnityEngine;
using System.Collections;

public class UnitMinerAttackBehaviour : MonoBehaviour
{
	public UnitCommonBehaviour unit;
	
	private bool coroutineRunning;

	private Collider[] hitColliders;

	public float attackRadius;
	
	/// <summary>
	/// Set by an empty scan and cleared after each pass, so the pass on arrival collects gold but
	/// deals no damage; it starts false, so the very first pass does deal damage.
	/// </summary>
	private bool isFirstAttack;
	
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
		if (unit.isActive && unit.currentState != unit.dying && ! unit.IsInsideBase(5))
		{
			if (unit.isPlayer1)
			{
				hitColliders = Physics.OverlapSphere(unit.theTransform.position, attackRadius,
					Constants.player2HurtBoxLayerMask | Constants.player2BaseLayerMask | Constants.goldSedimentLayerMask);
			}
			else
			{
				hitColliders = Physics.OverlapSphere(unit.theTransform.position, attackRadius,
					Constants.player1HurtBoxLayerMask | Constants.player1BaseLayerMask | Constants.goldSedimentLayerMask);
			}

			if (hitColliders.Length > 0)
			{
				unit.currentState = unit.attacking;
				
				if (! coroutineRunning)
				{
					StartCoroutine(AttackEnemies(hitColliders));
				}
			}
			else
			{
				unit.currentState = unit.walking;
				isFirstAttack = true;
			}
		}
	}
	
	private IEnumerator AttackEnemies(Collider[] enemies)
	{
		coroutineRunning = true;
		
		int goldMultiplier = 1;
		
		for (int i = 0; i < hitColliders.Length; i++)
		{
			// Deposits are recognised only by these exact names; the multiplier adds 1, 2 or 3
			// gold, so GoldSedimentMax adds 3.
			if (hitColliders[i].name.Equals("GoldSediment") || hitColliders[i].name.Equals("GoldSedimentLarge") || hitColliders[i].name.Equals("GoldSedimentMax"))
			{
				// Add Gold
				goldMultiplier = 1;
				if (hitColliders[i].name.Equals("GoldSedimentLarge"))
				{
					goldMultiplier = 2;
				}
				else if (hitColliders[i].name.Equals("GoldSedimentMax"))
				{
					goldMultiplier = 3;
				}
				GameBehaviour.instance.AddGold(unit.isPlayer1, 1 * goldMultiplier, unit.theTransform.position);
				
				SoundFunctions.PlayHitMetal();
			}
			else if (hitColliders[i].GetComponent<UnitCommonBehaviour>() != null)
			{
				if (! isFirstAttack)
				{
					// Local PvP applies the damage at once; other modes delay it 10 frames through
					// a separate coroutine.
					if (GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP)
					{
						hitColliders[i].GetComponent<UnitCommonBehaviour>().TakeDamage(unit.damage);
					}
					else
					{
						StartCoroutine(TakeDamageAfterFrames(hitColliders[i].GetComponent<UnitCommonBehaviour>()));
					}
				}
			}
			else if (hitColliders[i].name.Contains("Base"))
			{
				if (! isFirstAttack)
				{
					GameBehaviour.instance.BaseTakeDamage(unit.isPlayer1, unit.damage);
				}
			}
		}
		
		isFirstAttack = false;
		
		float currentFrame = 0f;
		
		// The cooldown lasts 600 divided by attackSpeed unpaused frames, so 40 gives 15;
		// attackSpeed must be positive for it to end.
		while (currentFrame < 600f)
		{
			yield return null;
			
			if (! GameBehaviour.instance.isPaused)
			{
				currentFrame += unit.attackSpeed;
			}
		}

		coroutineRunning = false;
	}
	
	private IEnumerator TakeDamageAfterFrames(UnitCommonBehaviour theUnitToDamage)
	{
		int currentFrame = 0;
		
		// Counts frames whether or not the game is paused, unlike the other waits in these files.
		while (currentFrame < 10)
		{
			currentFrame += 1;
			yield return null;
		}
		
		theUnitToDamage.TakeDamage(unit.damage);
	}
}
