/*
 * Callback type for event handlers that receive a CEvent argument.
 */
namespace UnionAssets.FLE
{
	public delegate void DataEventHandlerFunction(CEvent e);
}
