/// <summary>
/// Camera modes as a plain enum, numbered from zero in declaration order.
/// </summary>
public enum CameraMode {
	MenuCamera,
	BikeCamera,
	FunCamera,
	ThirdCamera,
	FPSCamera,
	FlyCamera
}
