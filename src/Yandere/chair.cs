/*
 * A MonoBehaviour in the Yandere namespace that declares no members of its own.
 */
using UnityEngine;
namespace Yandere
{
	public class chair : MonoBehaviour {
	}
}
