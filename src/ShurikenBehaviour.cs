/// <summary>
/// A shuriken thrown by the Ninja.
/// </summary>
public class ShurikenBehaviour : ProjectileBehaviour
{
}
