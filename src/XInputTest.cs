/*
 * Each frame, while no pad is chosen or the chosen pad was disconnected last frame, scans player
 * indices 0 to 3 and picks the last connected pad it finds.
 */
using UnityEngine;
using XInputDotNetPure;

public class XInputTest : MonoBehaviour
{
    bool playerIndexSet = false;
    PlayerIndex playerIndex;
    GamePadState state;
    GamePadState prevState;

    // Use this for initialization
   void Start() {}

    // Update is called once per frame
    void Update()
    {
			if (!playerIndexSet || !prevState.IsConnected)
			{
				// The loop does not stop at the first hit, so with pads 0 and 2 connected, index 2
				// wins.
				for (int i = 0; i < 4; ++i)
				{
					PlayerIndex testPlayerIndex = (PlayerIndex)i;
					GamePadState testState = GamePad.GetState(testPlayerIndex);
					if (testState.IsConnected)
					{
						Debug.Log(string.Format("GamePad found {0}", testPlayerIndex));
						playerIndex = testPlayerIndex;
						playerIndexSet = true;
					}
				}
			}
			// Stored for the next frame's connection check.
			prevState = GamePad.GetState(playerIndex);
		}
}
