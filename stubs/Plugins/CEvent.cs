// Stand-in for the UnionAssets event library's CEvent: only the type that the game's
// DataEventHandlerFunction names; nothing raises one.
namespace UnionAssets.FLE
{
	public class CEvent
	{
	}
}
