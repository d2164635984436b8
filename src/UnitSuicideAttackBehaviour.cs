/*
 * Makes a unit blow itself up when enemies come near or when it dies. Update counts down a frame
 * counter while the game is unpaused, and every fifth frame Run checks a sphere of attackRadius
 * for the opposing side's hurt-box or base layers. A hit calls Impact; otherwise the unit is set
 * to walking. Impact plays fire and explosion effects and a sound, damages every enemy unit or
 * base within explosionRadius, then deals lethal damage to its own unit. The exploded flag stops
 * the dying check in Update from running Impact a second time.
 */
using UnityEngine;

public class UnitSuicideAttackBehaviour : MonoBehaviour {
    public  UnitCommonBehaviour unit;
    private Collider[] hitColliders;
    public  float attackRadius;
    public  float explosionRadius;
    private bool exploded = false;
    /// <summary>
    /// Frame countdown: starting at 4, four frames decrement it to 0 and the fifth resets it and
    /// calls Run.
    /// </summary>
    private int  cont     = 4;
	
	void Update ()
    {
        if (!GameBehaviour.instance.isPaused)
        {
            if (cont > 0)
            {
                cont--;
            }
            else
            {
                cont = 4;
                Run();
            }

            // Covers a unit killed by other damage, so it still explodes once on death.
            if (!unit.isActive && unit.currentState == unit.dying && !exploded)
            {
                exploded = true;
                Impact();
            }
        }   	
	}
    
    private void Run()
    {
        if (unit.isActive && unit.currentState != unit.dying)
        {
            exploded = false;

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
                Impact();
            }
            else
            {
                unit.currentState = unit.walking;
            }
        }        
    }

    private void Impact()
    {
        PooledAnimationFXCommonManager fire = EtcObjectPool.instance.GetObjectForType("FireCircle", false).GetComponent<PooledAnimationFXCommonManager>();
        fire.PlayOnceNoParent(unit.theTransform.position);

        ParticleSystemCommonManager explosion = EtcObjectPool.instance.GetObjectForType("BarrelExplosion", false).GetComponent<ParticleSystemCommonManager>();
        explosion.PlayOnceNoParent(unit.theTransform.position);

        SoundFunctions.PlayExplosion();

        Collider[] hitColliders;

        if (unit.isPlayer1)
        { 
            hitColliders = Physics.OverlapSphere(unit.theTransform.position, explosionRadius, Constants.player2HurtBoxLayerMask | Constants.player2BaseLayerMask);
        }
        else
        {
            hitColliders = Physics.OverlapSphere(unit.theTransform.position, explosionRadius, Constants.player1HurtBoxLayerMask | Constants.player1BaseLayerMask);
        }

        int j = 0;

        if (hitColliders.Length > 0)
        {

            for (; j < hitColliders.Length; j++)
            {
                // A collider with a unit takes the damage directly; otherwise a name containing
                // "Base" sends the damage to GameBehaviour for this unit's opposing side.
                if (hitColliders[j].GetComponent<UnitCommonBehaviour>() != null)
                {
                    hitColliders[j].GetComponent<UnitCommonBehaviour>().TakeDamage(unit.damage);                        
                } 
                else if (hitColliders[j].name.Contains("Base"))
                {
                    GameBehaviour.instance.BaseTakeDamage(unit.isPlayer1, unit.damage);
                }
            }
        }
        // Set before the self-kill so Update's dying check skips this unit.
        exploded = true;
        unit.TakeDamage(9999f);
    }
}
