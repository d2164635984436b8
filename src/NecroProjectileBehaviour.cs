using UnityEngine;

/// <summary>
/// A bolt cast by the Necromancer: a unit it kills rises as a Skeleton of the shooter's side, in
/// place.
/// </summary>
public class NecroProjectileBehaviour : ProjectileBehaviour
{
	protected override void OnHitUnit (UnitCommonBehaviour target, bool isPlayer1)
	{
		// OnHitUnit comes only after a hit on a living unit, so no HP left means this bolt killed it.
		if (target.currentHp <= 0) {
			if (GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP) {
				UnitCommonBehaviour skeleton = UnitObjectPool.instance.GetObjectForType("Skeleton", false).GetComponent<UnitCommonBehaviour>();
				skeleton.ActivateInPlace(target.line, isPlayer1, target.theTransform.position.x);
			} else if (GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP && isPlayer1 == GameBehaviour.instance.player1) {
				// Only the shooter's owner schedules the skeleton, on both devices, as UnitSpawner
				// does for a unit.
				int number = Constants.getUnitNumberFromName("Skeleton");
				int x = Mathf.RoundToInt(target.theTransform.position.x);
				uint frame = GameBehaviour.instance.GetGameTime() + 5;
				GameBehaviour.instance.SendUnitMultiplayerMultipleTimesSkeleton(number, target.line, isPlayer1, frame, x);
				GameBehaviour.instance.ActivateUnitSelfSkeleton((short)number, (short)target.line, frame, x);
			}
		}
	}
}
