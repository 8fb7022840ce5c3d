/*
 * Builds the list of SQL column functions that the web client may apply to a column, grouped by
 * the column's property type, and renders it as a JavaScript object literal. A static table of
 * ColumnFuncVM entries pairs each ColumnFunction with a localized caption and, optionally, a
 * description of its arguments. GetColumnFunctions walks the table grouped by type, and each entry
 * reads its caption and serializes its arguments only when the text is built.
 * SupportedColumnFunction answers whether a filter value type is in a separate set of supported
 * type names.
 */
namespace MiroLin.Web.Extenders
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using JetBrains.Annotations;
	using MiroLin.BL;
	using MiroLin.BL.DB;
	using MiroLin.Tools;

	public static class ColumnSqlFuncHelper
	{
		/// <summary>
		/// Checked only by SupportedColumnFunction; the repeated "string" is dropped by the set, so
		/// it holds four names.
		/// </summary>
		private static readonly ISet<string> _supportedColumnTypes = new HashSet<string> { "date", "datetime", "string", "lookup", "string"};

		/// <summary>
		/// Order within each type is kept in the output, because GroupBy keeps the order in which
		/// elements first appear.
		/// </summary>
		private static readonly IList<ColumnFuncVM> _columnFuncVm = new List<ColumnFuncVM>
		{
			new ColumnFuncVM("date", ColumnFunction.Year, () => SR.Year),
			new ColumnFuncVM("date", ColumnFunction.Month, () => SR.Month),
			new ColumnFuncVM("date", ColumnFunction.Quarter, () => SR.Quarter),
			new ColumnFuncVM("date", ColumnFunction.MonthAndYear, () => MiroLin.Web.SR.MonthAndYear),
			new ColumnFuncVM("date", ColumnFunction.Date, () => SR.Date),

			new ColumnFuncVM("string", ColumnFunction.Substring, () => MiroLin.Web.SR.Substring, 
				() => new object[] 
				{ 
					new { PropertyType = "number", PropertyOptions = new { Name = "From", Required = true }, NumericOptions = new { minimum = 0, maximum = 999999, format = "n0", step = 1}},
					new { PropertyType = "number", PropertyOptions = new { Name = "Length", Required = true }, NumericOptions = new {minimum = 1, maximum = 999999, format = "n0", step = 1 }}
				}
			),
			new ColumnFuncVM("string", ColumnFunction.Replace, () => MiroLin.Web.SR.Replace, 
				() => new object[] 
				{ 
					new { PropertyType = "string", PropertyOptions = new { Name = "Old", Required = true }, StringOptions = MiroLin.Web.SR.ReplaceFrom},
					new { PropertyType = "string", PropertyOptions = new { Name = "New", Required = true }, StringOptions = MiroLin.Web.SR.ReplaceTo}
				}
			),
		};

		/// <summary>
		/// Case-sensitive membership test against the default string comparer of the set.
		/// </summary>
		public static Boolean SupportedColumnFunction(String filterValueType)
		{
			return _supportedColumnTypes.Contains(filterValueType);
		}

		public static String GetColumnFunctions()
		{
			// Taken from a pool, so it must be returned through GetStringAndRelease and not
			// touched afterwards.
			var sb = PooledStringBuilder.Get(512);
			sb.AppendLine("{");
			// With the current table this yields two groups: "date" with five entries and "string"
			// with two, each written as an array under its type name.
			foreach (var keyValue in _columnFuncVm.GroupBy(s => s.PropertyType))
			{
				sb.AddJsArray(keyValue.Key, () =>
					{
						// Every element, including the last one in a group and the last group, is
						// followed by a comma; "value" is the enum's integer written with
						// invariant culture, and "params" is raw text from ArgumentOptions.
						foreach (var sqlFunc in keyValue)
							sb.AddJsObjectPlain(() => sb
								.AddJsProperty("text", sqlFunc.LocalizedName).Append(',')
								.AddJsProperty("value", ((int)sqlFunc.ColumnFunction).ToStringInvariant()).Append(',').Append("params: ").AppendLine(sqlFunc.ArgumentOptions)
							).Append(',');
					}
				).Append(',');
			}
			sb.AppendLine("}");
			return PooledStringBuilder.GetStringAndRelease(sb);
		}
	}

	/// <summary>
	/// One table row: the property type it applies to, the function, and deferred producers for its
	/// caption and argument descriptors.
	/// </summary>
	public class ColumnFuncVM
	{
		[NotNull] private readonly Func<String> _localizedName;
		/// <summary>
		/// Null means the function takes no arguments.
		/// </summary>
		[CanBeNull] private readonly Func<IEnumerable<dynamic>> _argumentOptions;

		public ColumnFunction ColumnFunction { get; set; }
		[NotNull] public String PropertyType { get; }
		/// <summary>
		/// Invokes the delegate on every read, so the caption follows the resources at render time.
		/// </summary>
		[NotNull] public String LocalizedName => this._localizedName();
		/// <summary>
		/// Serializes a fresh set of descriptors on each read; without descriptors it yields the
		/// two-character literal '' so the output stays a valid expression.
		/// </summary>
		[NotNull] public String ArgumentOptions => this._argumentOptions != null
			? MiroLin.BL.Serialization.JSON.SerializeObject(this._argumentOptions())
			: "''"; //DR31826 view = { - буквально

		public ColumnFuncVM([NotNull]String propertyType, ColumnFunction definedColumnSqlFunction, [NotNull]Func<String> localizedName, [CanBeNull]Func<IEnumerable<dynamic>> argumentOptions = null)
		{
			PropertyType = propertyType;
			ColumnFunction = definedColumnSqlFunction;
			_localizedName = localizedName;
			_argumentOptions = argumentOptions;
		}
	}
}
