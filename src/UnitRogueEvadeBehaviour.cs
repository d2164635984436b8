/*
 * Lets a walking rogue dodge once per activation. When it touches an enemy hurt box on exactly its
 * own line, it marks itself evaded. If it is far enough from the enemy base, it also plays a
 * particle effect and jumps 80 units forward after three unpaused frames. Update keeps the hitbox
 * layer and tag on the owner's side and clears evaded when the unit goes inactive, which rearms
 * the dodge for the unit's next use.
 */
using UnityEngine;
using System.Collections;

public class UnitRogueEvadeBehaviour : MonoBehaviour {	
	bool evaded = false;
	public UnitCommonBehaviour unit;

	void Update () {
		if(unit.isPlayer1 && gameObject.layer == Constants.player2HitBoxLayer){
			gameObject.layer = Constants.player1HitBoxLayer;
			gameObject.tag = Constants.player1HitBoxTag;
		}else if(!unit.isPlayer1 && gameObject.layer == Constants.player1HitBoxLayer){
			gameObject.layer = Constants.player2HitBoxLayer;
			gameObject.tag = Constants.player2HitBoxTag;
		}

		if(!unit.isActive){
			evaded = false;
		}
	}

	void OnTriggerStay(Collider other){
		if(!evaded && unit.currentState == unit.walking){
			if(unit.isPlayer1 && other.CompareTag(Constants.player2HurtBoxTag)){
				if(other.GetComponent<UnitCommonBehaviour>() != null && other.GetComponent<UnitCommonBehaviour>().line == unit.line){
					evaded = true;
					// The dodge is used up even when there is no jump. A player 1 rogue 100 units
					// short of baseP2X stays put, while one more than 120 units short lands over
					// 40 units away after its 80-unit jump.
					if(unit.theTransform.position.x + 120 < Constants.baseP2X){
						ParticleSystemCommonManager rogueEvadeParticle = EtcObjectPool.instance.GetObjectForType("RogueEvadeParticles", false).GetComponent<ParticleSystemCommonManager>();
						rogueEvadeParticle.PlayOnceNoParent(transform.position + new Vector3(0, -25, 0));
						StartCoroutine(ChangePosition(new Vector3(80, 0, 0)));
					}
				}
			}else if(!unit.isPlayer1 && other.CompareTag(Constants.player1HurtBoxTag)){
				if(other.GetComponent<UnitCommonBehaviour>() != null && other.GetComponent<UnitCommonBehaviour>().line == unit.line){
					evaded = true;
					if(unit.theTransform.position.x - 120 > Constants.baseP1X){
						ParticleSystemCommonManager rogueEvadeParticle = EtcObjectPool.instance.GetObjectForType("RogueEvadeParticles", false).GetComponent<ParticleSystemCommonManager>();
						rogueEvadeParticle.PlayOnceNoParent(transform.position + new Vector3(0, -25, 0));
						StartCoroutine(ChangePosition(new Vector3(-80, 0, 0)));
					}
				}
			}
		}
	}

	IEnumerator ChangePosition(Vector3 positionToAdd){
		SoundFunctions.PlayRogueDissapear();
		int currentFrame = 0;
		while(currentFrame < 3){
			yield return null;			
			if(!GameBehaviour.instance.isPaused){
				currentFrame++;
			}
		}	
		unit.theTransform.position += positionToAdd;
	}
}
