/*
 * Rotates this object from mouse input on platforms other than Android. Holding the right button
 * steers the target angles, the look-back axis spins the current yaw, and an idle countdown can
 * reset the targets to zero. The current angles ease toward the targets, and their sum with the
 * correction offsets becomes the local rotation.
 */
using UnityEngine;



	[AddComponentMenu("Camera-Control/Mouse Look1")]
public class MouseLook1 : MonoBehaviour {



        public float rotationY = 0F;
        public float rotationX = 0F;

        public float rotationY1 = 0F;
        public float rotationX1 = 0F;
		
		public float rYCorrect = 0F;
        public float rXCorrect = 0F;		
        public float sensitivityX = 15F;
        public float sensitivityY = 15F;

        float minimumX = -1860F;
        float maximumX = 1860F;
        float minimumY = -60F;
        float maximumY = 60F;
		
        bool mouse1 = true;
        public bool return1;
        float recentreCountdown=0;
        public int ret=0;
        void Update ()
        {
		
		bool byMouse=true;
		
		if (Application.platform != RuntimePlatform.Android){
        
		
		// With no mouse movement and the right button up, recentreCountdown runs down by one per
		// frame, but only when ret is 0.
		if (Input.GetAxis("Mouse X")==0 && Input.GetAxis("Mouse Y")==0 && !Input.GetMouseButton(1))
            {
			
			if (ret==0){
			recentreCountdown--;}
			}
			
        else if (Input.GetMouseButton(1))



            {
			
			// Holding the right button restarts the countdown at 242 idle frames before
			// recentring.
			recentreCountdown=242;
			
			mouse1=true;
            rotationX1 += Input.GetAxis("Mouse X") * sensitivityX;
            rotationY1 += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY1 = Mathf.Clamp (rotationY1, minimumY, maximumY);
			}
			
		if (Input.GetAxis("Look Back")==1)
		
		{
		
		// Look back marks control as not by mouse and holds a short countdown of 10, so the second
		// check below zeroes the targets soon after release.
		mouse1=false;
		recentreCountdown=10f;
		
		rotationX+= 15;
		rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
		
		}
			
			// Recentring after mouse control needs return1 to be set; after look back it happens
			// without it.
			if (recentreCountdown<1 && mouse1==byMouse && return1)
			{
			recentreCountdown=0;
			
			rotationX1 = 0;
            rotationY1 = 0;
			}
			
			if (recentreCountdown<1 && mouse1!=byMouse)
			{
			recentreCountdown=0;
			
			rotationX1 = 0;
            rotationY1 = 0;
            }
			// Each frame closes a tenth of the gap. Example: at time scale 1, current 0 and target
			// 20 become 2, then 3.8.
			rotationX -= (rotationX-rotationX1)*0.1f*Time.timeScale;
			rotationY -= (rotationY-rotationY1)*0.1f*Time.timeScale;
			
			
			
	            transform.localEulerAngles = new Vector3( -rotationY+rYCorrect,rotationX+rXCorrect, 0);
	  }
		}


        void Start ()
        {
            if (rigidbody)
                rigidbody.freezeRotation = true;
				
				// ret picks a starting pose, and any nonzero ret also stops the idle countdown in
				// Update.
				if (ret==1) {
				rotationY=40;
				rotationX=80;
				}
				if (ret==2) {
				
				rotationY=140;
				rotationX=80;
				}
				
       

        }
	}
