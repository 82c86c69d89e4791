/*
 * A MonoBehaviour in the Yandere namespace with no fields or methods declared.
 */
using UnityEngine;
namespace Yandere
{
	public class buy : MonoBehaviour {
	}
}
