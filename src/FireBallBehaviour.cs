/// <summary>
/// A fireball cast by the Pyromancer.
/// </summary>
public class FireBallBehaviour : ProjectileBehaviour
{
}
