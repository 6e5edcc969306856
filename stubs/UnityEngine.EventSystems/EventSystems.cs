// Stand-in for the engine's event system (UnityEngine.EventSystems): imported by the game, no member
// used; the engine's pointer messages are sent by the frame loop's Click instead.
namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
}
