using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityTree;

namespace MiroLin.Web.Extenders
{
	/// <summary>
	/// The values are explicit, 0 to 10, and new members must not reuse them.
	/// </summary>
	public enum TreeType
	{
		/// <summary>
		/// filter
		/// </summary>
		Filter = 0,

		/// <summary>
		/// Column
		/// </summary>
		Column = 1,

		/// <summary>
		/// Group
		/// </summary>
		Group = 2,

		/// <summary>
		/// Sorting
		/// </summary>
		Sorting = 3,

		/// <summary>
		/// import
		/// </summary>
		Import = 4,

		/// <summary>
		/// Import from lookups
		/// </summary>
		ImportWithLookups = 5,

		/// <summary>
		/// Export
		/// </summary>
		Export = 6,

		/// <summary>
		/// Condition
		/// </summary>
		Condition = 7,

		/// <summary>
		/// FilterValOnProp
		/// </summary>
		FilterValOnProp = 8,

		/// <summary>
		/// Properties
		/// </summary>
		Properties = 9,

		/// <summary>
		/// PropertiesWithExt
		/// </summary>
		PropertiesWithExt = 10
	}
}
