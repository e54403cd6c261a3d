/*
 * Lists the five attachment kinds; Region is 0, the default.
 */
namespace Spine {
	public enum AttachmentType {
		Region, Boundingbox, Mesh, Linkedmesh, Path
	}
}
