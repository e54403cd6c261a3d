/*
 * Four blend modes named in lowercase; normal is 0 and the default.
 */
namespace Spine {
	public enum BlendMode {
		normal, additive, multiply, screen
	}
}
