/*
 * Plays a pooled particle effect once, either attached to a parent at a local position or at a
 * world position, and returns its object to the shared pool after the system stops. The unPooled
 * flag marks the effect as in use, and the stop check is skipped while the game is paused.
 */
using UnityEngine;

public class ParticleSystemCommonManager : MonoBehaviour
{

    private ParticleSystem theParticleSystem;
    private bool unPooled;

    void Update()
    {

        if (!GameBehaviour.instance.isPaused)
        {
            if (unPooled && theParticleSystem.isStopped)
            {
                EtcObjectPool.instance.PoolObject(theParticleSystem.gameObject);
                unPooled = false;
            }
        }
    }

    public void PlayOnce(Transform parent, Vector3 localPos)
    {
        theParticleSystem = transform.GetComponent<ParticleSystem>();
        theParticleSystem.transform.parent = parent;
        theParticleSystem.transform.localPosition = localPos;

        theParticleSystem.Play();



        unPooled = true;
    }

    public void PlayOnceNoParent(Vector3 newPosition)
    {
        theParticleSystem = transform.GetComponent<ParticleSystem>();

        theParticleSystem.transform.position = newPosition;

        theParticleSystem.Play();



        unPooled = true;
    }

}
