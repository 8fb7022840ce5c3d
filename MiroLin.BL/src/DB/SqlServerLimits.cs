/*
 * Holds a limit on function parameter count as an integer constant.
 */
namespace MiroLin.BL.DB
{
	public static class SqlServerLimits
	{
		public const int FUNC_PARAMS_MAX_COUNT = 2000;
	}
}
