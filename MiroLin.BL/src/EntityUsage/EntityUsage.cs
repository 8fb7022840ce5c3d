using System;

namespace MiroLin.BL.EntityUsage
{
	/// <summary>
	/// AllPossible is 31 = 1 + 2 + 4 + 8 + 16. Adding a flag means updating AllPossible too.
	/// </summary>
	[Flags]
	public enum EntityUsage:int
	{
		None = 0,
		ImportExport = 1,
		OData = 2,
		EntityDropDownSelection = 4,
		Widget = 8,
		Portelt = 16,
		AllPossible = 31,
		/// <summary>Not a usage: the class is not stored (view parameters); kept out of AllPossible.</summary>
		NonPersistent = 32,
		/// <summary>Roles, not usages, kept out of AllPossible too: a main business document; one driven by business rules.</summary>
		MainProcess = 64,
		BusRuleLogic = 128
	}

	/// <summary>
	/// Category used for display. ParentCategory allows categories to nest.
	/// </summary>
	public interface IEntityCategory
	{
		string ModuleCode { get; }
		byte EntityOrder { get; }
		string CategoryCode { get; }
		Guid CategoryUID { get; }
		string Display { get; }
		string LocalizationKey { get; }
		Type ResourceType { get; }
		EntityUsage Usage { get; }
		IEntityCategory ParentCategory { get; }
		string GetFullDisplay();
	}
}
