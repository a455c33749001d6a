/*
 * Enums naming logging channels, levels and priorities, numbered implicitly from zero.
 */
namespace Shared.Utils {
	public enum LOGGING_CHANNEL {
		CORE,
		GAME,
		SHARED,
	}
	
	/// <summary>
	/// Values count up from OFF as 0 to LOG_LOW as 10.
	/// </summary>
	public enum LOGGING_LEVEL {
		OFF,
		FATAL,
		ERROR_HIGH,
		ERROR_MED,
		ERROR_LOW,
		WARN_HIGH,
		WARN_MED,
		WARN_LOW,
		LOG_HIGH,
		LOG_MED,
		LOG_LOW,
	}
	
	public enum LOGGING_PRIORITY {
		HIGH,
		MED,
		LOW,
	}
}
