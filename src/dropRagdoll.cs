using UnityEngine;

/// <summary>
/// Switches the rider to a free ragdoll once, on the first frame the played run reports a crash. It
/// places the ragdoll at the recorded position for the current index, detaches it and the camera
/// target from the bike, softens its joints, then spawns boxes and a collision effect beside it.
/// </summary>
public class dropRagdoll : MonoBehaviour {
	
	public ScrPlay vb1Play;
	public GameObject biker_lod;
	public GameObject biker;
	public GameObject RAGDOLL;
	public GameObject camTarget;
	public GameObject box1;
	public GameObject CollisionFX1;
	
	public ConfigurableJoint RAGDOLL_h1;
	public ConfigurableJoint RAGDOLL_h2;
	public ConfigurableJoint RAGDOLL_f1;
	public ConfigurableJoint RAGDOLL_f2;
	
	public bool RAGDOLLdropped;
	
	void Update () {
		
	if(vb1Play.crashed1 && !RAGDOLLdropped){

			
			// Uses the recorded position at the current playback index, so the ragdoll appears
			// where the rider was.
			RAGDOLL.transform.position=vb1Play.state2.GetPos1(vb1Play.numplay1);
			RAGDOLL.SetActive(true);
			biker.SetActive(true);
			biker_lod.SetActive(false);
			RAGDOLL.transform.parent=null;
			
			// The camera target now follows the falling ragdoll.
			camTarget.transform.parent=RAGDOLL.transform;
			// Set before the rest of the block so the drop happens only once.
			RAGDOLLdropped=true;
			
			// Freeing the hand and foot joints lets the ragdoll separate from the bike.
			RAGDOLL_h1.connectedBody=null;
			RAGDOLL_h2.connectedBody=null;
			RAGDOLL_f1.connectedBody=null;
			RAGDOLL_f2.connectedBody=null;
			
			var rjs = RAGDOLL.GetComponentsInChildren<CharacterJoint>(true); // include inactive objects
	
			for (var i3=0; i3<rjs.Length; i3++)
			{
				var ch1=rjs[i3].GetComponent<CharacterJoint>();
				var ht=ch1.highTwistLimit;
				var ltw=ch1.lowTwistLimit;
				var sw=ch1.swing1Limit;
			 
				// Joint limits are structs, so each edited copy must be assigned back for the
				// change to apply.
				ht.spring=10; ltw.spring=10; sw.spring=15;
			 
				ch1.highTwistLimit=ht;
				ch1.lowTwistLimit=ltw;
				ch1.swing1Limit=sw;

			}
			
			
			
			// Traced from position P: boxes spawn at P+(1,0,0), P+(-1,0,0), P+(-1,1,0) and
			// P+(-1,2,0), and the effect spawns at the last of these.
			var vPos=RAGDOLL.transform.position;
			vPos.x=vPos.x+1;
				
				Instantiate(box1, vPos, Quaternion.identity);
			vPos.x=vPos.x-2;
				Instantiate(box1, vPos, Quaternion.identity);
			vPos.y=vPos.y+1;
				Instantiate(box1, vPos, Quaternion.identity);
			vPos.y=vPos.y+1;         
				Instantiate(box1, vPos, Quaternion.identity);


			Instantiate(CollisionFX1, vPos, Quaternion.identity);
			
		}

		
	}
	
}
