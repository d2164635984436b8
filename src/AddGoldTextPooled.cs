using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The "+gold" text: shown at a position, rises for 40 unpaused frames, then goes back to
/// EtcObjectPool.
/// </summary>
public class AddGoldTextPooled : MonoBehaviour
{
	public void PlayOnce (Vector3 position, int amount)
	{
		GetComponent<Text>().text = "+" + amount;
		transform.position = position;
		StartCoroutine(RiseAndRecycle());
	}

	IEnumerator RiseAndRecycle ()
	{
		int currentFrame = 0;
		while (currentFrame < 40) {
			yield return null;
			if (!GameBehaviour.instance.isPaused) {
				currentFrame++;
				transform.position += new Vector3(0f, 0.5f, 0f);
			}
		}
		EtcObjectPool.instance.PoolObject(gameObject);
	}
}
