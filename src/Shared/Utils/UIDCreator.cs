using UnityEngine;
using System;
using System.Collections.Generic;

namespace Shared.Utils
{
	/// <summary>
	/// Issues name-plus-random-number IDs and forgets each one once its owner has been garbage
	/// collected.
	/// </summary>
	public class UIDCreator : MonoBehaviour
	{
		private const int m_uidReleaseCheckIntervalPeriod = 10000;
		private const int m_uidRange = 1000000000;

		private long m_releaseCheckTimer = 0;

		private Dictionary<string,WeakReference> m_activeUIDS = new Dictionary<string, WeakReference>();

		// The UIDCreator a scene holds is the one that issues and frees the ids.
		void Awake()
		{
			instanceInternal = this;
		}

		void Start() 
		{

		}

		void FixedUpdate() 
		{
			// Counted in physics steps: at the default 0.02 s fixed step, 10001 steps is about 200
			// seconds.
			m_releaseCheckTimer++;

			// if the release check time hit, free useless stuff.
			if ( m_releaseCheckTimer > m_uidReleaseCheckIntervalPeriod ) 
			{
				m_releaseCheckTimer = 0;
				FreeUnusedUIDS();
			}
		}

		// ************ private functions

		// create a unique UID.
		private string CreateUID( string name, MonoBehaviour owner ) 
		{
			bool uidIsGoodToGo = false;

			string uid = string.Empty;
			// Retries until the name plus number is unused; with up to 10^9 numbers per name,
			// collisions are rare.
			while ( uidIsGoodToGo == false )
			{
				// A new Random per loop is seeded from the clock, so retries within the same tick
				// can repeat the same number.
				System.Random generator = new System.Random();
				int randomNumber = generator.Next( 0, m_uidRange );

				// the uid will be the combination of the object name plus the random number.
				uid = name + randomNumber;

				if ( m_activeUIDS.ContainsKey( uid ) == false )
				{
					uidIsGoodToGo = true;
				}
			}

			// we know the uid is not already in use, so store it into the active uids.
			m_activeUIDS[uid] = new WeakReference( owner );

			return uid;		
		}

		private void FreeUnusedUIDS()
		{
			// Keys are collected first because removing entries while enumerating a Dictionary
			// throws.
			List<string> expiredUIDS = new List<string>();
			foreach ( KeyValuePair<string,WeakReference> entry in m_activeUIDS ) 
			{
				// if our object has expired (i.e, it has been garbage collected already) remove it automatically.
				if ( entry.Value == null || entry.Value.IsAlive == false )
				{
					expiredUIDS.Add( entry.Key );
				}
			}
			foreach ( string key in expiredUIDS )
			{
				m_activeUIDS.Remove( key );
			}
		}
	
		#region Singleton
		private static UIDCreator instanceInternal = null;
		public static UIDCreator Instance
		{
			get{
				// One made with new compares equal to null, so only a missing reference makes a new one.
				if( ReferenceEquals(instanceInternal, null) ) {
					instanceInternal = new UIDCreator ();
				}
				return instanceInternal;
			}		
		}
		#endregion 
		
		#region Static Functions
		public static string GetUID ( string name, MonoBehaviour owner ) 
		{
			return Instance.CreateUID( name, owner );
		}
		#endregion
	}
}
