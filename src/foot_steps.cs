/*
 * Plays a random concrete clip with random pitch and volume when the character controller touches
 * a collider while grounded. The step flag blocks new sounds until the step length has passed.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof (AudioSource))]

public class foot_steps :   MonoBehaviour
{
        public  AudioClip[] concrete;
		private bool step=true;
        public  double audioStepLengthWalk = 0.45;
        public  double audioStepLengthRun = 0.25;	

void OnControllerColliderHit(ControllerColliderHit hit)
{
// Play footsteps
		CharacterController co=GetComponent<CharacterController>();
        // Walk sounds play only above speed 5 and below 7. From 7 to 8 nothing plays, and above 8
        // run sounds play.
        if (co.isGrounded && co.velocity.magnitude<7.0f){
            
			
			
			               
				if (co.velocity.magnitude >5.0f)
				{
					// Each coroutine clears step at its start, so collision callbacks during the
					// wait start no other step.
					if (step)
					StartCoroutine(WalkOnConcrete());
					
				
				}
			
			}
        
		if (co.isGrounded && co.velocity.magnitude>8.0f)
        {
            {
				if (step)
				StartCoroutine(RunOnConcrete(co.velocity.magnitude));		
					
				
			
				
			}
        }

  }

    IEnumerator WalkOnConcrete() {
		
		step=false;
        audio.clip = concrete[Random.Range(0,concrete.Length)];
        audio.pitch = Random.Range(0.75f, 1.5f);
        audio.volume = Random.Range(0.07f,0.2f);        
        audio.Play();
        yield return new WaitForSeconds((float)audioStepLengthWalk);
		step=true;
				     }

     IEnumerator RunOnConcrete(double vel1) {
		
		step=false;
        audio.clip = concrete[Random.Range(0,concrete.Length)];
        audio.pitch = Random.Range(0.75f, 1.5f);
        audio.volume = Random.Range(0.17f,0.4f);        
        audio.Play();
        // Faster runs shorten the wait. At speed 50, 0.25 is divided by 2 to give 0.125 seconds.
        // Speeds up to 25 keep the full 0.25, and the divisor stops at 2.5, for 0.1 seconds.
        yield return new WaitForSeconds((float)audioStepLengthRun/(Mathf.Clamp((float)vel1/25,1,2.5f)));
		step=true;
				  }

}
