/// <summary>
/// Camera identifiers as a plain enum, numbered from zero in declaration order.
/// </summary>
public enum CameraType {
	c_bike,
	c_OVR_L,
	c_OVR_R,
	BikeVRCameras,
	camera_menu,
	camera_f,
	camera_movie,
	camera_dirt,
	camera_fp,
	camera_fp2,
	ThirdCamera,
	FunCamera
}
