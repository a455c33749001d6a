/*
 * Turns mouse movement, the right Sixense controller's joystick and, in MainFPS mode, Cam1's roll
 * and Cam2 tilt into eased yaw or pitch for this object, but only while CLock is set. Each axis
 * accumulates a target (rotationX1, rotationY1) and moves the applied angle a quarter of the
 * remaining gap toward it each frame. CLock2 makes pitch follow VectorMove and turns horizontal
 * mouse motion into Cam2 roll.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {

	public enum RotationAxes {
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15f;
	public float sensitivityY = 15f;

	public float minimumX = -360F;
	public float maximumX = 360F;

	public float minimumY = -60F;
	public float maximumY = 60F;

	public float rotationY = 0F;
	public float rotationX	= 0F;

	public float rotationY1 = 0F;
	public float rotationX1	= 0F;

	public bool		CLock=false;
	public bool		CLock2=false;
	public Vector3	VectorMove = new Vector3(0,0,0);

	public bool	 MainFPS=false;
	public Transform  Cam1;
	public Transform  Cam2;
	public Transform  RightToMouse;

	private float PosY=0;
	private float RotY=0;
	private float OldPosY=0;
	private float OldRotY=0;

	private float Balance1=0;
	
	void Update ()
	{
		SixenseInput.Controller controllerR = SixenseInput.GetController( SixenseHands.RIGHT );
		float controllerRx = 0;
		if (controllerR != null)
		{
			controllerRx = controllerR.JoystickX;
		}
		
		if(CLock)
		{
			if (axes == RotationAxes.MouseX && CLock2==false)
			{
				if (controllerR != null && controllerR.GetButton( SixenseButtons.BUMPER ))
				{
					// PosY sums RightToMouse's local x movement only while the bumper is held,
					// because OldPosY is refreshed every frame regardless.
					PosY += RightToMouse.localPosition.x-OldPosY;
				}
				OldPosY = RightToMouse.localPosition.x;
				
				if (controllerR != null && controllerR.GetButton( SixenseButtons.BUMPER ))
				{
					RotY += RightToMouse.localRotation.x-OldRotY;
				}
				OldRotY = RightToMouse.localRotation.x;

				rotationX1 += Input.GetAxis("Mouse X") * sensitivityX + controllerRx * sensitivityX * 0.2f;
				// A quarter of the gap per frame: with a gap of 20, rotationX moves 5 and 15
				// remains.
				rotationX -= (rotationX-rotationX1) * 0.25f;
				
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, rotationX + PosY*170 + RotY*770*0, 0);
			}
			if (axes == RotationAxes.MouseY)
			{
				if(CLock2)
				{
					// Under CLock2 the pitch target slides toward VectorMove.y times 0.35 at 8.4
					// degrees per second instead of reading the mouse.
					rotationY1=Mathf.MoveTowards(rotationY1,VectorMove.y*0.35f,8.4f*Time.deltaTime);
				}
				else
				{
					rotationY1 += Input.GetAxis("Mouse Y") * sensitivityY;
				}
				rotationY -= (rotationY-rotationY1) * 0.25f;
				
				// Only rotationY is clamped, so rotationY1 can run past a limit and must come back
				// before the pitch moves again.
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);

				transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
			}

			
			if(MainFPS)
			{
				if(CLock2)
				{
					Balance1-=Input.GetAxis("Mouse X")*0.25f;
				}
				else
				{
					// Resetting Balance1 returns Cam2's roll to level once CLock2 is off.
					Balance1=0;
				}

				Vector3 NewZBal=Cam2.localEulerAngles;
				NewZBal.z=Balance1*5;
				Cam2.localEulerAngles=NewZBal;
				

				rotationX1 += -Balance1*0.25f;
				// Cam1's local rotation z component feeds yaw, so tilting that camera turns this
				// object.
				rotationX1 += -Cam1.localRotation.z * 0.4f * sensitivityX + controllerRx * sensitivityX *0.2f;
				rotationX -= (rotationX-rotationX1) * 0.25f;
				
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, rotationX + PosY*170 + RotY*770*0, 0);
			}
		}
	}

	void Start ()
	{
		// Make the rigid body not change rotation
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}
}
