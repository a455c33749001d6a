// Stand-in for XInputDotNetPure (XInput gamepads): no pad is connected unless the host connects one
// (Host.ConnectPad).
using System.Collections.Generic;

namespace XInputDotNetPure
{
	public enum PlayerIndex { One, Two, Three, Four }

	public struct GamePadState
	{
		public bool IsConnected { get; internal set; }
	}

	public static class GamePad
	{
		internal static readonly HashSet<PlayerIndex> connected = new HashSet<PlayerIndex>();

		public static GamePadState GetState(PlayerIndex playerIndex)
		{
			return new GamePadState { IsConnected = connected.Contains(playerIndex) };
		}
	}
}

namespace UnityEngine
{
	public static partial class Host
	{
		public static void ConnectPad(XInputDotNetPure.PlayerIndex playerIndex) { XInputDotNetPure.GamePad.connected.Add(playerIndex); }
	}
}
