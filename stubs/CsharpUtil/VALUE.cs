// Stand-in for the author's own utility library CsharpUtil, which no registry serves.
// It holds only what the program calls: VALUE.INT16_MAX.
namespace CsharpUtil
{
	internal static class VALUE
	{
		internal const int INT16_MAX = short.MaxValue;
	}
}
