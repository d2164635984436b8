/// <summary>
/// An ice bolt cast by the IceMage: it also slows the unit it hits.
/// </summary>
public class IceProjectileBehaviour : ProjectileBehaviour
{
	protected override void OnHitUnit (UnitCommonBehaviour target, bool isPlayer1)
	{
		target.Slow();
	}
}
