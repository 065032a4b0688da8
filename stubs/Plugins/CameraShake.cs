// Stand-in for Thinksquirrel's CameraShake component (the game only subclasses it to list it in a menu).
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
	public class CameraShake : MonoBehaviour
	{
	}
}
