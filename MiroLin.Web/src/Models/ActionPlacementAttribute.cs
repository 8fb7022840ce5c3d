using System;

namespace MiroLin.Web.Models
{
	/// <summary>
	/// Defines where the action should be placed
	/// </summary>
	public enum ActionPlacement
	{
		/// <summary>
		/// Root menu, default
		/// </summary>
		InMenu,
		/// <summary>
		/// Submenu, works only with level &gt; 1
		/// </summary>
		InSubMenu,
		/// <summary>
		/// Seperate panel near Entity Grid
		/// </summary>
		InToolbar
	}

	/// <summary>
	/// A flags enum, so Top | Bottom (3) places the panel in both places.
	/// </summary>
	[Flags]
	public enum ActionPanelPlacement
	{
		Top = 1,
		Bottom = 2,
		Both = Top | Bottom
	}
}
