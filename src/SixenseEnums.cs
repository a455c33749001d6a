/// <summary>
/// Button values are single bits, so several can be combined in one mask; hands run from 0 to 2.
/// </summary>
public enum SixenseButtons {
	START    = 1,
	ONE      = 32,
	TWO      = 64,
	THREE    = 8,
	FOUR     = 16,
	BUMPER   = 128,
	JOYSTICK = 256,
	TRIGGER  = 512
}

public enum SixenseHands {
	UNKNOWN = 0,
	LEFT    = 1,
	RIGHT   = 2
}
