using System;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes
{
	/// <summary> Flags, used in autoFill attribute </summary>
	[Flags]
	public enum AutoFillFlags
	{
		/// <summary>
		/// Bit values must stay distinct powers of two so they can be combined.
		/// </summary>
		Areas = 0x1,
		Actions = 0x2,
		DashboardHome = 0x4,
		DashboardCategory = 0x8,

		/// <summary>
		/// Must be extended when a new flag is added.
		/// </summary>
		All = Areas | Actions | DashboardHome | DashboardCategory
	};
}
