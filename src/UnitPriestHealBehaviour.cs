/*
 * Heals nearby allies on a repeating timer. Update calls Run every six unpaused frames, and Run
 * rescans the allies and bases of the unit's own side into hitColliders. HealAllies runs one at a
 * time through coroutineRunning and waits out the attack timer before healing whatever the latest
 * scan holds.
 */
using UnityEngine;
using System.Collections;

public class UnitPriestHealBehaviour : MonoBehaviour {	
	public UnitCommonBehaviour unit;
	bool coroutineRunning = false;
	Collider[] hitColliders;
	public float attackRadius;		
	public float healValue;
	int cont = 5;
	
	// Update is called once per frame
	void Update () {
		if(!GameBehaviour.instance.isPaused){
			if(cont > 0){
				cont--;
			}else{
				cont = 5;
				Run ();
			}
		}
	}
	
	void Run () {
		if(unit.isActive && unit.currentState != unit.dying && !unit.IsInsideBase(9)){
			//Check if there are allies near
			if(unit.isPlayer1){
				hitColliders = Physics.OverlapSphere(unit.theTransform.position, attackRadius, Constants.player1HurtBoxLayerMask | Constants.player1BaseLayerMask);				
			}else{
				hitColliders = Physics.OverlapSphere(unit.theTransform.position, attackRadius, Constants.player2HurtBoxLayerMask | Constants.player2BaseLayerMask);
			}
			
			if (!coroutineRunning)StartCoroutine(HealAllies(hitColliders));
			
		}
	}
	
	IEnumerator HealAllies(Collider[] allies){
		//Net heal			
		coroutineRunning = true;		
		float currentFrame = 0;		
		// Lasts 600 divided by attackSpeed unpaused frames, so an attackSpeed of 10 gives 60
		// frames.
		while(currentFrame < 600){		
			//Waiting to finish attack
			yield return null;		
			if(!GameBehaviour.instance.isPaused){
				currentFrame += unit.attackSpeed;
			}
		}
		
		if(unit.isActive && unit.currentState != unit.dying){
			PooledAnimationFXCommonManager healEffect = EtcObjectPool.instance.GetObjectForType("HealCircle", false).GetComponent<PooledAnimationFXCommonManager>();
			healEffect.PlayOnceNoParent(unit.theTransform.position);

			SoundFunctions.PlayHeal();
			// Uses the hitColliders field, which Run may have refreshed during the wait. Base
			// colliders without a UnitCommonBehaviour are skipped, and the effect and sound play
			// even when no ally is found.
			for(int i = 0; i < hitColliders.Length; i++){				
				if (hitColliders[i].GetComponent<UnitCommonBehaviour>() != null){
					hitColliders[i].GetComponent<UnitCommonBehaviour>().Heal(healValue);
				}
			}
		}
		
		coroutineRunning = false;
	}
	
}
