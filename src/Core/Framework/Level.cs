/*
 * Names the two levels as an enum in the Core.Framework namespace.
 */
namespace  Core.Framework {

	public enum Level {
		Alpine,
		Kickstarter
	}
}
