// Stand-in for Unity's UnityEngine.EventSystems.EventTrigger: a behaviour that takes input while enabled.
namespace UnityEngine.EventSystems
{
	public class EventTrigger : MonoBehaviour
	{
	}
}
