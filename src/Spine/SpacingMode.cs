/*
 * Three spacing modes; Length is 0 and the default.
 */
namespace Spine {
	public enum SpacingMode {
		Length, Fixed, Percent
	}
}
