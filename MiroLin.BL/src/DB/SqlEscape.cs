/*
 * Holds start, end and delimiter marker strings as compile-time constants.
 */
namespace MiroLin.BL.DB
{
	public static class SqlEscape
	{
		public const string START = "'<--@";
		public const string END = "@-->'";

		public const string DELIMITER = "!--!";
	}
}
