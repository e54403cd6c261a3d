// Stands in for the Spine runtime's skin, atlas page and attachment classes, which src/Spine's
// interfaces only name; nothing here loads skeletons.
namespace Spine
{
	public class Skin { }
	public class AtlasPage { }
	public class RegionAttachment { }
	public class MeshAttachment { }
	public class BoundingBoxAttachment { }
	public class PathAttachment { }
}
