/// <summary>
/// How the player steers the mouse, chosen in the menu's ControlsChooser.
/// </summary>
public enum ControlsType {
	Accelerometer,
	Simple
}
