// Stand-in for the Oculus Rift integration (OVRDevice, OVRCameraController and the OVR value types):
// no headset is connected unless the host says so (Host.HeadsetPresent).
using UnityEngine;

public static class OVRDevice
{
	internal static bool present;
	public static int OrientationResets { get; private set; }

	public static bool IsSensorPresent() { return present; }
	public static bool IsHMDPresent() { return present; }
	public static void ResetOrientation() { OrientationResets++; }
	internal static void Reset() { present = false; OrientationResets = 0; }
}

public class OVRCameraController : MonoBehaviour
{
	public Transform FollowOrientation;
	public Rigidbody BikeBodyPhx;
	public int OVROrient;
}

namespace OVR
{
	public struct ovrVector2i { public int x, y; }
	public struct ovrVector2f { public float x, y; }
	public struct ovrVector3f { public float x, y, z; }
	public struct ovrSizei { public int w, h; }
	public struct ovrQuatf { public float x, y, z, w; }
	public struct ovrPosef { public ovrQuatf Orientation; public ovrVector3f Position; }
}

namespace UnityEngine
{
	public static partial class Host
	{
		public static bool HeadsetPresent { get { return OVRDevice.present; } set { OVRDevice.present = value; } }
	}
}
