// Stand-in for the Unity engine's AI, UI and ads namespaces and for the outside namespace iRobi:
// the types that the scripts declare fields of, with no members, since none are called.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Component { }
	public class NavMeshPath { }
}

namespace UnityEngine.UI
{
	public class Image : Component { }
	public class Text : Component { }
}

namespace UnityEngine.Advertisements { }

namespace iRobi { }
