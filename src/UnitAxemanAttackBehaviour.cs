/*
 * Drives a ranged unit's attack. On every sixth unpaused frame it looks within attackRadius for
 * enemy hurtboxes and base colliders, picks one target, and either sends the unit walking or
 * starts a single attack coroutine. The coroutine winds up and waits out a cooldown scaled by
 * attackSpeed. It then repeats the target search on the latest collider array and launches a
 * pooled Axe at a unit or at the enemy base. The unit's currentState links the two: Run can switch
 * it back to walking mid-attack, and the axe is thrown only if the state is still attacking.
 */
using UnityEngine;
using System.Collections;

public class UnitAxemanAttackBehaviour : MonoBehaviour
{
	public UnitCommonBehaviour unit;
	private bool coroutineRunning;
	private Collider[] hitColliders;
	private UnitCommonBehaviour closestEnemy;
	private bool attackBase;
	/// <summary>
	/// Countdown between scans: five unpaused frames take it from 5 to 0, and on the sixth frame it
	/// resets and Run is called.
	/// </summary>
	private int cont = 5;
	
	public float attackRadius;
	
	// Update is called once per frame
	void Update ()
	{
		if( !GameBehaviour.instance.isPaused ) {
			if( cont > 0 ) {
				cont--;
			} else {
				cont = 5;
				Run();
			}
		}
	}
	
	void Run(){
		// No scan while dying, or while IsInsideBase(9) holds, meaning the unit is at full HP and
		// more than 9 units behind its own base's x.
		if (unit.isActive && (unit.currentState != unit.dying) && !unit.IsInsideBase(9)) {
			if(unit.isPlayer1) {
				hitColliders = Physics.OverlapSphere(unit.theTransform.position,attackRadius,Constants.player2HurtBoxLayerMask | Constants.player2BaseLayerMask);
			} else {
				hitColliders = Physics.OverlapSphere(unit.theTransform.position,attackRadius,Constants.player1HurtBoxLayerMask | Constants.player1BaseLayerMask);
			}
		
			if( hitColliders.Length > 0){
				FindClosestEnemy(hitColliders);
			} else {
				closestEnemy = null;
				attackBase = false;
			}
			
			// Walking resumes only when neither a unit nor the base was picked.
			if( closestEnemy == null && !attackBase ) {
                unit.currentState = unit.walking;
			} else {
				if(!coroutineRunning){
					// Run keeps executing during the attack, so the flag stops a second coroutine.
					// If the target leaves range meanwhile, Run sets walking, and the coroutine
					// then skips its throw.
					StartCoroutine(AttackEnemy());
				}
			}
		}
	}
	
	void FindClosestEnemy(Collider[] enemies){
		// The starting value acts as a cap, so any unit or base farther than 1000 units is never
		// picked.
		float distance = 1000f;
		closestEnemy = null;
		attackBase = false;
		for(int i=0;i<hitColliders.Length;i++){
			// The first valid unit nearer than a base picked before sets the baseline distance; later
			// units replace it only when strictly closer.
			if(hitColliders[i].GetComponent<UnitCommonBehaviour>() != null && closestEnemy == null){
				if( (unit.theTransform.position - hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position).magnitude < distance && hitColliders[i].GetComponent<UnitCommonBehaviour>().line >= unit.line-1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().line <= unit.line+1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().currentHp > 0f){
					if( unit.isPlayer1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position.x > unit.theTransform.position.x || !unit.isPlayer1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position.x < unit.theTransform.position.x ) {
						closestEnemy = hitColliders[i].GetComponent<UnitCommonBehaviour>();
						attackBase = false;
						distance = (unit.theTransform.position - closestEnemy.theTransform.position).magnitude;
					}
				}
			} else if(closestEnemy != null && hitColliders[i].GetComponent<UnitCommonBehaviour>() != null){
				if( (unit.theTransform.position - hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position).magnitude < distance && hitColliders[i].GetComponent<UnitCommonBehaviour>().line >= unit.line-1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().line <= unit.line+1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().currentHp > 0f){
					if( unit.isPlayer1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position.x > unit.theTransform.position.x || !unit.isPlayer1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position.x < unit.theTransform.position.x ) {
						closestEnemy = hitColliders[i].GetComponent<UnitCommonBehaviour>();
						attackBase = false;
						distance = (unit.theTransform.position - closestEnemy.theTransform.position).magnitude;
					}
				}
			}
			
			// A base skips the line and direction checks and wins whenever it is strictly closer
			// than the current pick. Since each pick clears the other, closestEnemy and attackBase
			// are never both set after the loop.
			if( hitColliders[i].name.Contains("Base") ){
				if( (unit.theTransform.position - hitColliders[i].transform.position).magnitude < distance ){
					attackBase = true;
					distance = (unit.theTransform.position - hitColliders[i].transform.position).magnitude;
					closestEnemy = null;
				}
			}
		}
	}
	
	//Coroutine that makes this soldier attack, throwing an axe at the end of the attack
	IEnumerator AttackEnemy() {
		//A coroutine is currently running
		coroutineRunning = true;
		
		//Wind up the attack
		float currentFrame = 0.0f;
		while( currentFrame < 10.0f ){
			yield return null;
			if( !GameBehaviour.instance.isPaused ) {
				currentFrame++;
			}
		}
		if(unit.currentState != unit.dying){
			unit.currentState = unit.attacking;
		}
		
		//Wait for remaining attack frames
		currentFrame = 0.0f;
		// The cooldown scales with attackSpeed: at 20 it lasts 600/20 = 30 unpaused frames, and at
		// 0 or less it never finishes.
		while( currentFrame < 600.0f ){
			yield return null;
			if( !GameBehaviour.instance.isPaused ) {
				currentFrame+=unit.attackSpeed;
			}
		}
		
		//We can only deal damage if the current attack animation wasn't cancelled
		if(unit.currentState == unit.attacking && unit.isActive){
			// Re-picks from the array Run refreshed most recently, so a target that died or moved
			// during the wait is replaced or dropped.
			FindClosestEnemy(hitColliders);
			if( closestEnemy != null ){
				unit.currentState = unit.releasingAttack;
				
				if(!attackBase){
					AxeProjectileBehaviour thisAxe = UnitObjectPool.instance.GetObjectForType("Axe",false).GetComponent<AxeProjectileBehaviour>();
					thisAxe.ShootUnit(unit.theTransform.position, closestEnemy, unit.damage, unit.isPlayer1);
				}
			} else if(attackBase){
				unit.currentState = unit.releasingAttack;
				
				AxeProjectileBehaviour thisAxe = UnitObjectPool.instance.GetObjectForType("Axe",false).GetComponent<AxeProjectileBehaviour>();
				if(unit.isPlayer1){
					// Base shots aim at the opposing base's x at this unit's own height, so the
					// axe flies level along its lane.
					thisAxe.ShootBase(unit.theTransform.position, new Vector3( Constants.baseP2X, unit.theTransform.position.y,0f), unit.damage, unit.isPlayer1);
				} else {
					thisAxe.ShootBase(unit.theTransform.position, new Vector3( Constants.baseP1X, unit.theTransform.position.y,0f), unit.damage, unit.isPlayer1);
				}
			} else {
				// If nothing valid is left, the unit walks on instead of holding the attacking
				// pose.
				unit.currentState = unit.walking;
			}
		}
		
		// Reached on every path, including when the state changed and nothing was thrown, so Run
		// can start the next attack.
		coroutineRunning = false;
	}
}
