/*
 * Gives a walking unit a one-time strike. The first time its trigger overlaps an enemy hurt box in
 * the same line, it damages that unit and plays effects. After three unpaused frames it jumps
 * forward and switches to its special state. evaded records that the strike was used and is reset
 * only while the unit is inactive. Update also keeps the hitbox layer and tag matching the unit's
 * side.
 */
using UnityEngine;
using System.Collections;

public class UnitNinjaAssassinateBehaviour : MonoBehaviour
{
	public bool evaded;
	
	public UnitCommonBehaviour unit;
	
	public float assassinateDamage;
	
	// Update is called once per frame
	void Update ()
	{
		// If the object sits on the other side's hitbox layer, its layer and tag are switched to
		// the unit's own side.
		if (unit.isPlayer1 && gameObject.layer == Constants.player2HitBoxLayer)
		{
			gameObject.layer = Constants.player1HitBoxLayer;
			gameObject.tag = Constants.player1HitBoxTag;
		}
		else if (! unit.isPlayer1 && gameObject.layer == Constants.player1HitBoxLayer)
		{
			gameObject.layer = Constants.player2HitBoxLayer;
			gameObject.tag = Constants.player2HitBoxTag;
		}
		
		// Resetting here lets the strike work again once the unit is active again.
		if (! unit.isActive)
		{
			evaded = false;
		}
	}

	void OnTriggerStay (Collider other)
	{
		// Only one strike per active life, and only while walking.
		if (! evaded && unit.currentState == unit.walking)
		{
			if (unit.isPlayer1)
			{
				if (other.CompareTag(Constants.player2HurtBoxTag) && other.GetComponent<UnitCommonBehaviour>() != null && other.GetComponent<UnitCommonBehaviour>().line == unit.line)
				{
					evaded = true;
					other.GetComponent<UnitCommonBehaviour>().TakeDamage(assassinateDamage);
					
					PooledAnimationFXCommonManager theNinjaXEffect = EtcObjectPool.instance.GetObjectForType("NinjaX", false).GetComponent<PooledAnimationFXCommonManager>();
					theNinjaXEffect.PlayOnceNoParent(other.transform.position);
					
					ParticleSystemCommonManager theParticleEffect = EtcObjectPool.instance.GetObjectForType("RogueEvadeParticles", false).GetComponent<ParticleSystemCommonManager>();
					theParticleEffect.PlayOnceNoParent(GetComponent<Transform>().position + new Vector3(0, -25f, 0));
					
					// The jump is 80 unless it would land within 10 of the enemy base x: at x 500
					// with the base at 560, 590 is not below 560, so the jump is only 10.
					if (unit.theTransform.position.x + 90 < Constants.baseP2X)
					{
						StartCoroutine(ChangePosition(new Vector3(80f, 0f, 0f)));
					}
					else
					{
						StartCoroutine(ChangePosition(new Vector3(10f, 0f, 0f)));
					}
				}
			}
			else
			{
				if (other.CompareTag(Constants.player1HurtBoxTag) && other.GetComponent<UnitCommonBehaviour>() != null && other.GetComponent<UnitCommonBehaviour>().line == unit.line)
				{
					evaded = true;
					other.GetComponent<UnitCommonBehaviour>().TakeDamage(assassinateDamage);
					
					PooledAnimationFXCommonManager theNinjaXEffect = EtcObjectPool.instance.GetObjectForType("NinjaX", false).GetComponent<PooledAnimationFXCommonManager>();
					theNinjaXEffect.PlayOnceNoParent(other.transform.position);
					
					ParticleSystemCommonManager theParticleEffect = EtcObjectPool.instance.GetObjectForType("RogueEvadeParticles", false).GetComponent<ParticleSystemCommonManager>();
					theParticleEffect.PlayOnceNoParent(GetComponent<Transform>().position + new Vector3(0, -25f, 0));
					
					// Mirror of the player 1 case, moving toward smaller x and checked against the
					// player 1 base.
					if (unit.theTransform.position.x - 90 > Constants.baseP1X)
					{
						StartCoroutine(ChangePosition(new Vector3(-80f, 0f, 0f)));
					}
					else
					{
						StartCoroutine(ChangePosition(new Vector3(-10f, 0f, 0f)));
					}
				}
			}
		}
	}
	
	
	private IEnumerator ChangePosition(Vector3 positionToAdd)
	{
		SoundFunctions.PlayNinjaX();
		
		int currentFrame = 0;
		
		// A delay of three unpaused frames lets the effects start before the unit moves.
		while (currentFrame < 3)
		{
			yield return null;
			
			if (! GameBehaviour.instance.isPaused)
			{
				currentFrame += 1;
			}
		}
		
		// The unit shifts after the delay, then enters the special state and plays the Special
		// animation.
		unit.theTransform.position += positionToAdd;
		
		unit.currentState = unit.special;
		unit.gameObject.GetComponent<tk2dSpriteAnimator>().Play("Special");
	}
}
