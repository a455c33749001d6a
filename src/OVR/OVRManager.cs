namespace OVR
{
	/// <summary>
	/// Bit flags combined with OR, so each member keeps a distinct power of two and the values need
	/// not be in order.
	/// </summary>
	public enum ovrHmdCaps
	{
		// This HMD is plugged in and detected by the system.
		ovrHmdCap_Present				= 0x0001,

		ovrHmdCap_Available				= 0x0002,

		ovrHmdCap_Captured				= 0x0004,  /* (read only) Application owns the rendering of this HMD. */

		// HMD is plugged in, detected by the system, and its display is configured as extended desktop.
		ovrHmdCap_ExtendDesktop			= 0x0008,  

		ovrHmdCap_NoMirrorToWindow		= 0x2000,  /* Disables mirroring of HMD output to the window. This may improve
							      rendering performance slightly (only if 'ExtendDesktop' is off). */

		ovrHmdCap_DisplayOff			= 0x0040,  /* Turns off HMD screen and output (only if 'ExtendDesktop' is off). */
		ovrHmdCap_LowPersistence		= 0x0080,  /* HMD supports low persistence mode. */
		ovrHmdCap_DynamicPrediction		= 0x0200, /* Adjust prediction dynamically based on internally measured latency. */
		ovrHmdCap_NoVSync				= 0x1000, /* Support rendering without VSync for debugging. */
	
		/// <summary>
		/// Settable bits: NoMirrorToWindow, NoVSync, DisplayOff, LowPersistence, DynamicPrediction
		/// and the unnamed 0x0010-0x0020 and 0x0100 bits. Present, Available, Captured and
		/// ExtendDesktop lie outside it.
		/// </summary>
		ovrHmdCap_Writable_Mask			= 0x33F0,
		/// <summary>
		/// Same as the writable mask except NoVSync (0x1000) is left out.
		/// </summary>
		ovrHmdCap_Service_Mask			= 0x23F0
	}

	/// <summary>
	/// Numbering has gaps, so values are matched directly and never used as an index.
	/// </summary>
	public enum ovrHmdType
	{
		ovrHmd_None = 0,
		ovrHmd_DK1 = 3,
		ovrHmd_DKHD = 4,
		ovrHmd_DK2 = 6,
		ovrHmd_Other = 7
	}
	public struct ovrPoseStatef
	{
		public ovrPosef		ThePose;     // Position and orientation.
		public ovrVector3f	AngularVelocity;   // Angular velocity in radians per second.
		public ovrVector3f	LinearVelocity;    // Velocity in meters per second.
		public ovrVector3f  AngularAcceleration; // Angular acceleration in radians per second per second.
		public ovrVector3f	LinearAcceleration;  // Acceleration in meters per second per second.
		public double  TimeInSeconds;      // Absolute time that this pose refers to.
	}

	public struct ovrRecti
	{
		public ovrVector2i					Pos;
		public ovrSizei						Size;
	}

	public struct ovrRenderAPIConfigHeader
	{
		public ovrRenderAPIType API;
		public ovrSizei         RTSize;
		public int              Multisample;
	}

	/// <summary>
	/// Header plus eight pointer-sized slots, so each graphics API puts its own handles into the
	/// same fixed layout.
	/// </summary>
	public struct ovrRenderAPIConfig_Raw
	{
		public ovrRenderAPIConfigHeader		Header;
		public System.IntPtr PlatformData_0;
		public System.IntPtr PlatformData_1;
		public System.IntPtr PlatformData_2;
		public System.IntPtr PlatformData_3;
		public System.IntPtr PlatformData_4;
		public System.IntPtr PlatformData_5;
		public System.IntPtr PlatformData_6;
		public System.IntPtr PlatformData_7;
	}

	public enum ovrRenderAPIType
	{
		ovrRenderAPI_None = 0,
		ovrRenderAPI_OpenGL = 1,
		ovrRenderAPI_Android_GLES = 2,

		// DirectX specific:
		ovrRenderAPI_D3D9 = 3,
		ovrRenderAPI_D3D10 = 4,
		ovrRenderAPI_D3D11 = 5,
		/// <summary>
		/// Comes after D3D11, so it is 6 and counts the members before it.
		/// </summary>
		ovrRenderAPI_Count
	}

	public struct ovrSensorData
	{
		// Acceleration reading in m/s^2.
		public ovrVector3f       Accelerometer;
		// Rotation rate in rad/s.
		public ovrVector3f       Gyro;
		// Magnetic field in Gauss.
		public ovrVector3f       Magnetometer;
		// Temperature of the sensor in degrees Celsius.
		public float      Temperature;
		// Time when the reported IMU reading took place, in seconds.
		public float      TimeInSeconds;
	}

	public enum ovrStatusBits
	{
		// Flags describing the current status of sensor tracking.

		// Orientation is currently tracked (connected and in use).
		ovrStatus_OrientationTracked    = 0x0001,
		// Position is currently tracked (false if out of range).
		ovrStatus_PositionTracked       = 0x0002,
		// Camera pose is currently tracked.
		ovrStatus_CameraPoseTracked      = 0x0004,
		// Position tracking hardware is connected.
		ovrStatus_PositionConnected      = 0x0020,
		// HMD Display is available and connected.
		ovrStatus_HmdConnected           = 0x0080
	}

	public struct ovrTextureHeader
	{
		public ovrRenderAPIType API;
		public ovrSizei TextureSize;
		public ovrRecti RenderViewport;     // Pixel viewport in texture that holds eye image.
	}

	/// <summary>
	/// Same fixed layout as the render config: a header and eight pointer-sized slots for
	/// API-specific handles.
	/// </summary>
	public struct ovrTexture_Raw
	{
		public ovrTextureHeader			Header;
		public System.IntPtr PlatformData_0;
		public System.IntPtr PlatformData_1;
		public System.IntPtr PlatformData_2;
		public System.IntPtr PlatformData_3;
		public System.IntPtr PlatformData_4;
		public System.IntPtr PlatformData_5;
		public System.IntPtr PlatformData_6;
		public System.IntPtr PlatformData_7;
	}

	/// <summary>
	/// Flags combined with OR; they start at 0x0010, leaving the low bits clear.
	/// </summary>
	public enum ovrTrackingCaps
	{
		// Capability bits that can be requested by ovrHmd_ConfigureTracking.
		ovrTrackingCap_Orientation      = 0x0010, // Supports orientation tracking (IMU).
		ovrTrackingCap_MagYawCorrection = 0x0020, // Supports yaw drift correction via a magnetometer or other means.
		ovrTrackingCap_Position         = 0x0040, // Supports positional tracking.
		ovrTrackingCap_Idle             = 0x0100, // Allow detection of sensor becoming idle (static), like when an HMD is put on a table.
	}

	public struct ovrTrackingState
	{
		public ovrPoseStatef 	HeadPose;

		public ovrPosef 		CameraPose;

		public ovrPosef 		LeveledCameraPose;

		public ovrSensorData	RawSensorData;

		/// <summary>
		/// Holds ovrStatusBits values ORed together; test each bit with a mask, since several can
		/// be set at once.
		/// </summary>
		public uint 			StatusFlags;
	}
}
