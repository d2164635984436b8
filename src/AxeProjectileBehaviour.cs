/// <summary>
/// An axe thrown by the Axeman.
/// </summary>
public class AxeProjectileBehaviour : ProjectileBehaviour
{
}
