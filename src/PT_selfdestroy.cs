using UnityEngine;

public class PT_selfdestroy : MonoBehaviour {
	private ParticleSystem m_ParticleSystem;
		// Use this for initialization
		void Start () {
				this.m_ParticleSystem = GetComponent<ParticleSystem>();
		}
		
		// Update is called once per frame
		void Update () {
			// Removes the object once its particle system has no live particles; without a
			// particle system it is never removed.
			if (m_ParticleSystem && !m_ParticleSystem.IsAlive())
           {
               Destroy(gameObject);
		   }
		}
}
