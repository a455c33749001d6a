using System;
using UnityEngine;
using System.Collections.Generic;
namespace Shared.Utils
{
	/// <summary>
	/// Per-channel level filter; the messages that pass go to Unity's log.
	/// </summary>
	public class Log : MonoBehaviour {
		private LOGGING_LEVEL defaultLoggingLevel;
		private Dictionary<LOGGING_CHANNEL, LOGGING_LEVEL > channels;  


		/// <summary>
		/// Every channel starts at the same level. The Log made last is the one the static calls use.
		/// </summary>
		public Log ( LOGGING_LEVEL loggingLevel ) {
			defaultLoggingLevel = loggingLevel;
			instanceInternal = this;

			channels = new Dictionary<LOGGING_CHANNEL , LOGGING_LEVEL>();

			// add log channels.
			foreach( LOGGING_CHANNEL channel in Enum.GetValues(typeof(LOGGING_CHANNEL)) )
			{
				channels[channel] = defaultLoggingLevel;
			}
		}

		private void Start()
		{
			Log.msg( LOGGING_CHANNEL.CORE, LOGGING_PRIORITY.HIGH, "Log Started..." );
		}

		private void Update()
		{
		}

		#region Singleton
		private static Log instanceInternal = null;
		public static Log Instance
		{
			get{
				// One made with new compares equal to null, so only a missing reference makes a new one.
				if( ReferenceEquals(instanceInternal, null) ) {
					// The shared instance passes LOG_LOW as the threshold for every channel.
					instanceInternal = new Log ( LOGGING_LEVEL.LOG_LOW );
				}
				return instanceInternal;
			}		
		}
		#endregion 

		internal bool canLogMessage(LOGGING_CHANNEL channelID, int loggingLevelAsInteger)
		{
			// A message passes when its level plus priority is at or below the channel's level, so
			// raising a priority value makes it less likely to pass. A channel missing from the
			// dictionary would throw, but the constructor fills every enum value.
			if (loggingLevelAsInteger <= (int)channels [channelID]) {
				return true;
			} else {
				return false;
			}
		}

		public static void fatal ( LOGGING_CHANNEL channel, string msg )
		{
			if ( Instance.canLogMessage( channel, (int)LOGGING_LEVEL.FATAL ) == false )
			{
				return;
			}

			string final_msg = "FATAL ERROR in " + channel + ": " + msg;
			Debug.LogError(final_msg);
		}

		public static void err ( LOGGING_CHANNEL channelID, LOGGING_PRIORITY priority, string msg )
		{
			if ( Instance.canLogMessage( channelID, (int)LOGGING_LEVEL.ERROR_HIGH + (int)priority ) == false )
			{
				return;
			}
			string final_msg = "ERROR " + 
				System.Enum.GetName (typeof(LOGGING_CHANNEL),channelID) + ": " + msg;
			Debug.LogError(final_msg);
		}

		public static void assert ( bool condition, string msg )
		{
			if ( condition == false )
			{
				string final_msg = "ASSERT: " + msg;
				Debug.LogError(final_msg);
			}
		}

		public static void warn ( LOGGING_CHANNEL channelID, LOGGING_PRIORITY priority, string msg )
		{
			if ( Instance.canLogMessage( channelID, (int)LOGGING_LEVEL.WARN_HIGH + (int)priority ) == false )
			{
				return;
			}
			Debug.LogWarning("WARNING " + channelID + ": " + msg);
		}

		public static void msg ( LOGGING_CHANNEL channelID, LOGGING_PRIORITY priority, string msg )
		{ 
			if ( Instance.canLogMessage( channelID, (int)LOGGING_LEVEL.LOG_HIGH + (int)priority ) == false )
			{
				return;
			}
			Debug.Log(channelID + ": " + msg);
		}
	}
}
