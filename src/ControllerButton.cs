/// <summary>
/// Gamepad buttons with explicit indices 0 to 9.
/// </summary>
public enum ControllerButton
{
	A = 0,
	B = 1,
	X = 2,
	Y = 3,
	BumperLeft = 4,
	BumperRight = 5,
	StickLeft = 6,
	StickRight = 7,
	LeftTrigger = 8,
	RightTrigger = 9,
}
