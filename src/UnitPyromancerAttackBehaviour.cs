/*
 * Runs a ranged unit that scans for enemies every six unpaused frames and casts fireballs, and it
 * plays an explosion effect once when the unit dies. Update drives Run, which fills hitColliders
 * and the closestEnemy or attackBase pair through FindClosestEnemy and starts AttackEnemy unless
 * one is already running. AttackEnemy waits, picks a target again from the latest scan, and waits
 * again before launching, so the scans Run makes in between can change or cancel the shot.
 */
using UnityEngine;
using System.Collections;

public class UnitPyromancerAttackBehaviour : MonoBehaviour {
	public UnitCommonBehaviour unit;
	bool coroutineRunning = false;
	Collider[] hitColliders;
	public float attackRadius;
	UnitCommonBehaviour closestEnemy;
	bool attackBase = false;
	bool playedDeadParticleEffect = false;
	/// <summary>
	/// Starting from 5, Run fires on the sixth unpaused frame, and then the count restarts.
	/// </summary>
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
		// No scanning happens while IsInsideBase(9) is true. The flag reset below rearms the death
		// effect each time the unit is back in play.
		if(unit.isActive && unit.currentState != unit.dying && !unit.IsInsideBase(9)){				
			playedDeadParticleEffect = false;
			//Check if there is an enemy near
			if(unit.isPlayer1){				
				hitColliders = Physics.OverlapSphere(unit.theTransform.position, attackRadius, Constants.player2HurtBoxLayerMask | Constants.player2BaseLayerMask);				
			}else{
				hitColliders = Physics.OverlapSphere(unit.theTransform.position, attackRadius, Constants.player1HurtBoxLayerMask | Constants.player1BaseLayerMask);
			}
			
			if(hitColliders.Length > 0){
				FindClosestEnemy(hitColliders);
			}else{
				closestEnemy = null;
				attackBase = false;
			}
			
			//If there is no enemy near, continue walking
			if (closestEnemy == null && !attackBase){				
				unit.currentState = unit.walking;			
			}else{
				//Else, stop walking and attack
				
				if (!coroutineRunning)StartCoroutine(AttackEnemy());
			}
		}else if(!playedDeadParticleEffect && (unit.currentState == unit.dying)){
			playedDeadParticleEffect = true;
			ParticleSystemCommonManager deadParticle = EtcObjectPool.instance.GetObjectForType("FireExplosionUnitSize", false).GetComponent<ParticleSystemCommonManager>();
			deadParticle.PlayOnceNoParent(transform.position + new Vector3(0, -30, 0));
		}
	}
	
	void FindClosestEnemy(Collider[] enemies){
		// Starts at 1000, so targets that far away or farther never count. A unit must be nearer
		// than the best so far, within one line, alive, and ahead of the pyromancer (larger x for
		// player 1, smaller x for player 2). It reads the hitColliders field that Run fills.
		float closestDistance = 1000;
		closestEnemy = null;
		attackBase = false;
		for(int i = 0; i < hitColliders.Length; i++){				
			if (hitColliders[i].GetComponent<UnitCommonBehaviour>() != null && closestEnemy == null){
				if((unit.theTransform.position - hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position).magnitude < closestDistance && 
				   hitColliders[i].GetComponent<UnitCommonBehaviour>().line >= unit.line - 1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().line <= unit.line + 1){
					if(hitColliders[i].GetComponent<UnitCommonBehaviour>().currentHp > 0){
						if(unit.isPlayer1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position.x > unit.theTransform.position.x ||
						   !unit.isPlayer1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position.x < unit.theTransform.position.x){
							closestEnemy = hitColliders[i].GetComponent<UnitCommonBehaviour>();
							attackBase = false;
							closestDistance = (unit.theTransform.position - closestEnemy.theTransform.position).magnitude;
						}
					}
				}
			}else if(closestEnemy != null && hitColliders[i].GetComponent<UnitCommonBehaviour>() != null){
				if((unit.theTransform.position - hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position).magnitude < closestDistance && 
				   hitColliders[i].GetComponent<UnitCommonBehaviour>().line >= unit.line - 1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().line <= unit.line + 1){
					if(hitColliders[i].GetComponent<UnitCommonBehaviour>().currentHp > 0){
						if(unit.isPlayer1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position.x > unit.theTransform.position.x ||
						   !unit.isPlayer1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position.x < unit.theTransform.position.x){
							closestEnemy = hitColliders[i].GetComponent<UnitCommonBehaviour>();
							attackBase = false;
							closestDistance = (unit.theTransform.position - closestEnemy.theTransform.position).magnitude;
						}
					}
				}
			}
			
			// A Base collider beats any farther unit without line or direction checks and clears
			// closestEnemy, but a nearer unit later in the array replaces it again. Example: a
			// base at 40 and then a unit at 25 gives the unit.
			if(hitColliders[i].name.Contains("Base")){
				if((unit.theTransform.position - hitColliders[i].transform.position).magnitude < closestDistance){ 
					attackBase = true;
					closestDistance = (unit.theTransform.position - hitColliders[i].transform.position).magnitude;
					closestEnemy = null;
				}
			}
		}
	}
	
	IEnumerator AttackEnemy(){
		//Net attack
		
		coroutineRunning = true;
		float currentFrame = 0;
		while(currentFrame < 10){	
			//Waiting to start
			yield return null;	
			if(!GameBehaviour.instance.isPaused){
				currentFrame++;
			}
		}	
		
		if(unit.currentState != unit.dying){
			unit.currentState = unit.attacking;
		}
		currentFrame = 0;
		// Adds attackSpeed on each unpaused frame until it reaches 600, so an attackSpeed of 15
		// takes 40 frames. At zero or below the wait never ends and no further attack can start.
		while(currentFrame < 600){		
			//Waiting to finish attack
			yield return null;		
			if(!GameBehaviour.instance.isPaused){
				currentFrame += unit.attackSpeed;
			}
		}
		
		// The attack is dropped if the state left attacking during the waits (an empty scan sets
		// walking) or the unit went inactive.
		if(unit.currentState == unit.attacking && unit.isActive){
			
			FindClosestEnemy(hitColliders);
			
			if(closestEnemy != null){
				unit.currentState = unit.releasingAttack;				
				currentFrame = 0;
				// Waits ten more unpaused frames in releasingAttack before the fireball leaves.
				while(currentFrame < 10){	
					//Waiting to start
					yield return null;		
					if(!GameBehaviour.instance.isPaused){
						currentFrame++;
					}
				}
				
				// Run() scans again during the release wait and may have dropped the target or
				// picked a base: the fireball leaves only for a target still held.
				if(closestEnemy != null){
					FireBallBehaviour fireball = UnitObjectPool.instance.GetObjectForType("FireBall", false).GetComponent<FireBallBehaviour>();
					fireball.ShootUnit(unit.theTransform.position, closestEnemy, unit.damage, unit.isPlayer1);
				}
			}else if(attackBase){
				unit.currentState = unit.releasingAttack;	
				currentFrame = 0;
				// Unlike the unit branch, the base shot is not checked again after this wait.
				while(currentFrame < 10){
					//Waiting to release attack
					yield return null;		
					if(!GameBehaviour.instance.isPaused){
						currentFrame++;
					}
				}
				FireBallBehaviour fireball = UnitObjectPool.instance.GetObjectForType("FireBall", false).GetComponent<FireBallBehaviour>();
				if(unit.isPlayer1){
					// Aims at the enemy base x, at the caster's own height.
					fireball.ShootBase(unit.theTransform.position, new Vector3(Constants.baseP2X, unit.theTransform.position.y, 0), unit.damage, unit.isPlayer1);
				}else{
					fireball.ShootBase(unit.theTransform.position, new Vector3(Constants.baseP1X, unit.theTransform.position.y, 0), unit.damage, unit.isPlayer1);
				}				
			}else{
				//If the target is dead, walk
				unit.currentState = unit.walking;
			}
		}
		
		coroutineRunning = false;
	}
	
}
