using UnityEngine;

/// <summary>
/// A thrown or cast projectile taken from UnitObjectPool. It flies speed units per unpaused frame
/// toward a unit (following it) or a point at a base, deals its damage on arrival and goes back
/// to the pool.
/// </summary>
public class ProjectileBehaviour : MonoBehaviour
{
	public float speed = 8f;

	private UnitCommonBehaviour target;
	private Vector3 targetPoint;
	private float damage;
	private bool isPlayer1;
	private bool flying;

	public void ShootUnit (Vector3 from, UnitCommonBehaviour target, float damage, bool isPlayer1)
	{
		Shoot(from, target, target.theTransform.position, damage, isPlayer1);
	}

	public void ShootBase (Vector3 from, Vector3 point, float damage, bool isPlayer1)
	{
		Shoot(from, null, point, damage, isPlayer1);
	}

	void Shoot (Vector3 from, UnitCommonBehaviour newTarget, Vector3 point, float newDamage, bool player1)
	{
		target = newTarget;
		targetPoint = point;
		damage = newDamage;
		isPlayer1 = player1;
		transform.position = from;
		// Faces the flight direction; the prefab's art faces right.
		Vector3 scale = transform.localScale;
		float sign = 1f;
		if (point.x < from.x) {
			sign = -1f;
		}
		transform.localScale = new Vector3(Mathf.Abs(scale.x) * sign, scale.y, scale.z);
		flying = true;
	}

	void Update ()
	{
		if (flying && !GameBehaviour.instance.isPaused) {
			if (target != null) {
				targetPoint = target.theTransform.position;
			}
			if (Vector3.Distance(transform.position, targetPoint) <= speed) {
				transform.position = targetPoint;
				flying = false;
				Land();
			} else {
				transform.position = Vector3.MoveTowards(transform.position, targetPoint, speed);
			}
		}
	}

	void Land ()
	{
		if (target != null) {
			UnitCommonBehaviour hitUnit = target;
			target = null;
			// A unit that died (or went back to the pool) during the flight is not hit again.
			if (hitUnit.isActive && hitUnit.currentHp > 0) {
				hitUnit.TakeDamage(damage);
				OnHitUnit(hitUnit, isPlayer1);
			}
		} else {
			GameBehaviour.instance.BaseTakeDamage(isPlayer1, damage);
		}
		UnitObjectPool.instance.PoolObject(gameObject);
	}

	/// <summary>
	/// Called after this projectile hit a living unit.
	/// </summary>
	protected virtual void OnHitUnit (UnitCommonBehaviour target, bool isPlayer1)
	{
	}
}
