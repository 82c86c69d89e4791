/*
 * A plain class in the Yandere namespace, not a component, declaring no members.
 */
namespace Yandere
{
	public class stateInfo {
	}
}
