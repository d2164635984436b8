/*
 * Drives a unit that waits until its assassinate component reports evaded, or until it nears the
 * enemy base, and then scans for enemies every six unpaused frames and throws shurikens. Run fills
 * hitColliders and the closestEnemy or attackBase pair through FindClosestEnemy, then starts
 * AttackEnemy. coroutineRunning allows only one attack at a time. AttackEnemy reads those fields
 * again after its waits, so later scans can change or cancel the throw.
 */
using UnityEngine;
using System.Collections;

public class UnitNinjaBehaviour : MonoBehaviour {
	public UnitNinjaAssassinateBehaviour assassinateBehaviour;
	public UnitCommonBehaviour unit;
	bool coroutineRunning = false;
	Collider[] hitColliders;
	public float attackRadius;
	UnitCommonBehaviour closestEnemy;
	bool attackBase = false;
	bool normalBehaviour = false;
	/// <summary>
	/// Starting from 5, Run fires on the sixth unpaused frame, and then the count restarts.
	/// </summary>
	int cont = 5;
	
	// Update is called once per frame
	void Update () {
		if(!GameBehaviour.instance.isPaused){
			if(normalBehaviour){
				if(cont > 0){
					cont--;
				}else{
					cont = 5;
					Run ();
				}
			}
		}

		// This check runs even while paused. A player 1 ninja whose x plus 80 passes baseP2X is
		// within 80 units of the enemy base and counts as evaded. While the condition holds, a new
		// SetNormalBehaviour starts on each frame, and the first one to end enables scanning.
		if(unit.isActive){
			if(assassinateBehaviour.evaded ||
			   (unit.isPlayer1 && unit.theTransform.position.x + 80 > Constants.baseP2X) ||
			   (!unit.isPlayer1 && unit.theTransform.position.x - 80 < Constants.baseP1X)){
				assassinateBehaviour.evaded = true;
				StartCoroutine(SetNormalBehaviour());
			}
		}
	}

	IEnumerator SetNormalBehaviour(){
		int currentFrame = 0;
		// Counts ten frames whether or not the game is paused.
		while(currentFrame < 10){				
			//Waiting to start
			yield return null;	
			currentFrame++;
		}
		normalBehaviour = true;
	}

	void Run () {
		if(unit.isActive && unit.currentState != unit.dying && assassinateBehaviour.evaded){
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
		}
	}

	void FindClosestEnemy(Collider[] enemies){
		// Starts at 1000, so nothing that far away or farther is picked. Both unit branches use
		// the same test: nearer than the best so far, within one line, alive, and ahead of the
		// ninja (larger x for player 1, smaller x for player 2). It scans the hitColliders field
		// that Run fills.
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
			
			// A Base collider nearer than the current best wins with no line or direction test and
			// clears closestEnemy, but a nearer unit later in the array takes over again. Example:
			// a unit at 50 and then a base at 30 gives the base; a base at 30 and then a unit at
			// 20 gives the unit.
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
		// Adds attackSpeed on each unpaused frame until it reaches 600, so an attackSpeed of 12
		// takes 50 frames. At zero or below the loop never ends and coroutineRunning stays true.
		while(currentFrame < 600){		
			//Waiting to finish attack
			yield return null;		
			if(!GameBehaviour.instance.isPaused){
				currentFrame += unit.attackSpeed;
			}
		}
		
		// Nothing is thrown if the state left attacking during the waits (an empty scan sets
		// walking) or the unit went inactive. Otherwise the target is picked again from the latest
		// scan.
		if(unit.currentState == unit.attacking && unit.isActive){
			
			FindClosestEnemy(hitColliders);
			
			if(closestEnemy != null){
				unit.currentState = unit.releasingAttack;		
				if(!attackBase){
					ShurikenBehaviour shuriken = UnitObjectPool.instance.GetObjectForType("Shuriken", false).GetComponent<ShurikenBehaviour>();
					shuriken.ShootUnit(unit.theTransform.position, closestEnemy, unit.damage, unit.isPlayer1);
				}
			}else if(attackBase){
				unit.currentState = unit.releasingAttack;	
				ShurikenBehaviour shuriken = UnitObjectPool.instance.GetObjectForType("Shuriken", false).GetComponent<ShurikenBehaviour>();
				if(unit.isPlayer1){
					// Aims at the enemy base x, at the ninja's own height.
					shuriken.ShootBase(unit.theTransform.position, new Vector3(Constants.baseP2X, unit.theTransform.position.y, 0), unit.damage, unit.isPlayer1);
				}else{
					shuriken.ShootBase(unit.theTransform.position, new Vector3(Constants.baseP1X, unit.theTransform.position.y, 0), unit.damage, unit.isPlayer1);
				}
			}else{
				//If the target is dead, walk
				unit.currentState = unit.walking;
			}
		}
		
		coroutineRunning = false;
	}

}
