/*
 * Drives a melee unit that hits every valid enemy at once. On every fifth unpaused frame, Run
 * checks attackRadius for enemy hurtboxes and base colliders and, if any are found and no attack
 * is running, starts AttackEnemies. That coroutine damages each enemy unit on exactly the same
 * line that is level with or ahead of this unit after a short frame delay, damages the base at
 * once, and then holds the attacking state for a cooldown scaled by attackSpeed. After the area
 * was empty, the first pass only raises the attacking state and deals no damage.
 */
using UnityEngine;
using System.Collections;

public class UnitCommonAttackBehaviour : MonoBehaviour
{
	public UnitCommonBehaviour unit;
	private bool coroutineRunning;
	private Collider[] hitColliders;
	private bool isFirstAttack;
	
	public float attackRadius;
	
	/// <summary>
	/// Starts at 4, so Run fires on every fifth unpaused frame.
	/// </summary>
	int cont = 4;
	
	// Update is called once per frame
	void Update ()
	{
		if( !GameBehaviour.instance.isPaused ) {
			if( cont > 0 ) {
				cont--;
			} else {
				cont = 4;
				Run();
			}
		}
	}
	
	void Run(){
		// Units still emerging cannot attack until that animation ends. IsInsideBase(5) blocks
		// attacks while the unit is at full HP and more than 5 units behind its own base.
		if (unit.isActive && (unit.currentState != unit.dying) && (unit.currentState != unit.emerging) && !unit.IsInsideBase(5)) {
			if(unit.isPlayer1) {
				hitColliders = Physics.OverlapSphere(unit.theTransform.position,attackRadius,Constants.player2HurtBoxLayerMask | Constants.player2BaseLayerMask);
			} else {
				hitColliders = Physics.OverlapSphere(unit.theTransform.position,attackRadius,Constants.player1HurtBoxLayerMask | Constants.player1BaseLayerMask);
			}
		
			if( hitColliders.Length > 0){
				if(!coroutineRunning){
					StartCoroutine(AttackEnemies(hitColliders));
				}
			} else {
                unit.currentState = unit.walking;
				// Re-arms the wind-up, so the next contact first only switches to the attacking
				// state without hitting.
				isFirstAttack = true;
			}
		}
	}
	
	//Coroutine that makes this soldier attack every enemy in its line and the base
	IEnumerator AttackEnemies(Collider[] enemies) {
		//A coroutine is currently running
		coroutineRunning = true;
		
		bool attackingSomething = false;
		
		for(int i=0;i<hitColliders.Length;i++){
			if(hitColliders[i].GetComponent<UnitCommonBehaviour>() != null){
				if(hitColliders[i].GetComponent<UnitCommonBehaviour>().line == unit.line){
					if( unit.isPlayer1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position.x >= unit.theTransform.position.x || !unit.isPlayer1 && hitColliders[i].GetComponent<UnitCommonBehaviour>().theTransform.position.x <= unit.theTransform.position.x ) {
						unit.currentState = unit.attacking;
						attackingSomething = true;
						
						if(!isFirstAttack){
							// Random.Range with ints excludes 10, so >7 plays the clang only on 8
							// or 9, two chances in ten.
							if( Random.Range(0,10)>7){
								SoundFunctions.PlayMetalClangRandom();
							}
							
							if(GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP){
								// The delay counts every frame, paused or not: 2 frames in local
								// PvP and 10 otherwise.
								StartCoroutine(TakeDamageAfterFrames(hitColliders[i].GetComponent<UnitCommonBehaviour>(),2));
							} else {
								StartCoroutine(TakeDamageAfterFrames(hitColliders[i].GetComponent<UnitCommonBehaviour>(),10));
							}
						}
					}
				}
			} else if( hitColliders[i].name.Contains("Base") ){
				unit.currentState = unit.attacking;
				attackingSomething = true;
				
				if(!isFirstAttack){
					// Plays the clang on 6 to 9, four chances in ten.
					if( Random.Range(0,10)>5){
							SoundFunctions.PlayMetalClangRandom();
					}
					GameBehaviour.instance.BaseTakeDamage(unit.isPlayer1,unit.damage);
					PooledAnimationFXCommonManager hitEffect = EtcObjectPool.instance.GetObjectForType("HitBase",false).GetComponent<PooledAnimationFXCommonManager>();
					// The effect sits at the point of the base bounds nearest this unit, shifted
					// vertically by an integer from -8 to 7.
					hitEffect.PlayOnceNoParent(hitColliders[i].ClosestPointOnBounds(unit.theTransform.position)+ new Vector3(0f,Random.Range(-8,8),0f));
				}
			}
		}
		
		isFirstAttack = false;
		
		if(attackingSomething){
			//Wait for attack time
			float currentFrame = 0.0f;
			// At attackSpeed 15, the cooldown lasts 600/15 = 40 unpaused frames before another
			// pass can start.
			while( currentFrame < 600.0f ){
				yield return null;
				if( !GameBehaviour.instance.isPaused ) {
					currentFrame+=unit.attackSpeed;
				}
			}
		} else {
			unit.currentState = unit.walking;
		}
		
		
		coroutineRunning = false;
	}
	
	
	IEnumerator TakeDamageAfterFrames(UnitCommonBehaviour theUnitToDamage, int maxFrames)
	{
		int currentFrame = 0;
		
		//Wind up the attack
		while( currentFrame < maxFrames){
			currentFrame++;
			yield return null;
		}
		
		theUnitToDamage.TakeDamage(unit.damage);
	}
}
