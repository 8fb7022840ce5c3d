/*
 * Names the long-term cache region; because it is a const, callers compile its value in.
 */
namespace MiroLin.BL.DB
{
	public static class CacheRegions
	{
		public const string LONG_TERM = "LongTerm";
	}
}
