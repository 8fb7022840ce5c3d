/*
 * Lists functions that can be applied to a column, with None as the zero default.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.Tools;

namespace MiroLin.BL.DB
{
	public enum ColumnFunction
	{
		None = 0,
		Year = 1,
		Month = 2,
		Substring = 3,
		Replace = 4,
		Quarter = 5,
		MonthAndYear = 6,
		Expression = 7,
		Date = 8
	}
}
