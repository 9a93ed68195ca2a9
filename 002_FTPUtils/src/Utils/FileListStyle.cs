/*
 * Names listing formats: Unix, Windows, IED, plus a fallback Unknown.
 */
namespace FTPUtils.Utils
{
	internal enum FileListStyle
	{
		Unix,
		Windows,
		IED,
		Unknown
	}
}
