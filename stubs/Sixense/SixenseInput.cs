// Stand-in for the Sixense (Razer Hydra) plugin: no controller is connected unless the host connects
// one (Host.ConnectHydra) and presses its buttons.
using System.Collections.Generic;
using UnityEngine;

public static class SixenseInput
{
	public class Controller
	{
		public SixenseButtons Buttons;
		public float JoystickX;

		public bool GetButton(SixenseButtons button) { return (Buttons & button) != 0; }
	}

	internal static readonly Dictionary<SixenseHands, Controller> connected = new Dictionary<SixenseHands, Controller>();

	public static Controller GetController(SixenseHands hand)
	{
		Controller controller;
		return connected.TryGetValue(hand, out controller) ? controller : null;
	}
}

public class SixenseHandController : MonoBehaviour { }

namespace UnityEngine
{
	public static partial class Host
	{
		public static SixenseInput.Controller ConnectHydra(SixenseHands hand)
		{
			SixenseInput.Controller controller = new SixenseInput.Controller();
			SixenseInput.connected[hand] = controller;
			return controller;
		}
	}
}
