using System;

namespace OVR
{
	/// <summary>
	/// The field of view is given as tangents of the half-angles from the eye's center to each
	/// edge.
	/// </summary>
	public struct ovrFovPort {
		public float UpTan;
		public float DownTan;
		public float LeftTan;
		public float RightTan;
	}

	/// <summary>
	/// ovrEye_Count is the number of eyes, not an eye, so use it only as an array size.
	/// </summary>
	public enum ovrEyeType {
		ovrEye_Left  = 0,
		ovrEye_Right = 1,
		ovrEye_Count = 2
	};

	public struct ovrHSWDisplayState {
		public bool Displayed;			// True if the Health&Safety Warning is currently visible.
		public double StartTime;		// Absolute time when the warning was first displayed.
		public double DismissibleTime;	// Absolute time when the warning had reached 100% opacity.
	};

	/// <summary>
	/// Flags are combined bitwise; the value 4 is not used.
	/// </summary>
	public enum ovrDistortionCaps {
		ovrDistortionCap_Chromatic				= 1,			// Supports chromatic aberration correction.
		ovrDistortionCap_TimeWarp				= 2,			// Supports timewarp.
		ovrDistortionCap_Vignette				= 1 << 3,		// Supports vignetting around the edges of the view.
		ovrDistortionCap_NoRestore				= 1 << 4,		// Do not save and restore the graphics state when rendering distortion.
		ovrDistortionCap_FlipInput				= 1 << 5,		// Flip the vertical texture coordinate of input images.
		ovrDistortionCap_SRGB					= 1 << 6,		// Assume input images are in sRGB gamma-corrected color space.
		ovrDistortionCap_Overdrive				= 1 << 7,		// Overdrive brightness transitions to reduce artifacts on DK2+ displays
		ovrDistortionCap_ProfileNoTimewarpSpinWaits = 1 << 16	// Use when profiling with timewarp to remove false positives
	}

	/// <summary>
	/// The pointers refer to native memory; VertexCount and IndexCount give how many elements they
	/// hold.
	/// </summary>
	internal struct ovrDistortionMesh_Raw {
		public IntPtr pVertexData;			// vertices for mesh, offset by UVOrigin
		public IntPtr pIndexData;			// indices for an indexed triangle list
		public uint VertexCount;			
		public uint IndexCount;				
	}

	/// <summary>
	/// Field order and types define the layout shared with native code, so reordering breaks reads.
	/// </summary>
	public struct ovrDistortionVertex {
		public ovrVector2f ScreenPosNDC;	// [-1,+1],[-1,+1] over the entire framebuffer.
		public float	 TimeWarpFactor;		// Lerp factor between time-warp matrices. Can be encoded in Pos.z. 
		public float	 VignetteFactor;		// Vignette fade factor. Can be encoded in Pos.w. 
		public ovrVector2f TanEyeAnglesR;
		public ovrVector2f TanEyeAnglesG;
		public ovrVector2f TanEyeAnglesB;
	};

	/// <summary>
	/// The fields must stay in this order to match the native layout; every value except
	/// DeltaSeconds shares the ThisFrameSeconds timebase.
	/// </summary>
	internal struct ovrFrameTiming_Raw {
		public  float		DeltaSeconds;	// Time since the last frame (Render_TimeSeconds - last Render_TimeSeconds).
		public  double 	ThisFrameSeconds;	// A time in seconds that will be passed to subsequent ovrHmd_GetFrameTimeing
												// and related calls.
		public  double  TimewarpPointSeconds; // Time when input state should be latched (same timebase as ThisFrameSeconds).
		public  double 	NextFrameSeconds;		// Time of next display retrace (same timebase as ThisFrameSeconds). 
		public  double 	ScanoutMidpointSeconds; // Time when half the screen will be scanned out (same timebase as ThisFrameSeconds). 
		public  double 	EyeScanoutSeconds_0; // Timing points when each eye will be scanned out to display. Used for position prediction.
		public  double 	EyeScanoutSeconds_1; // Timing points when each eye will be scanned out to display. Used for position prediction.
	}

	/// <summary>
	/// The fields are private, so they are only set through marshalling from native code.
	/// </summary>
	public struct ovrEyeRenderDesc {
		ovrEyeType Eye;
		ovrFovPort Fov;
		ovrRecti DistortedViewport;
		ovrVector2f PixelsPerTanAngleAtCenter;
		ovrVector3f ViewAdjust;
	}
}
