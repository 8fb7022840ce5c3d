namespace MiroLin.Web.Models
{
	/// <summary>
	/// Defines button type
	/// </summary>
	public enum ButtonType
	{
		/// <summary>
		/// Tetriary is 0 and therefore the default value.
		/// </summary>
		Tetriary,
		Primary,
		Secondary
	}

	/// <summary>
	/// Defines button displaying priority
	/// </summary>
	public enum ButtonOrderPriority : byte
	{
		/// <summary>
		/// Should be displayed in "More Actions" dropdown on small displays
		/// </summary>
		Minor = 2,

		/// <summary>
        /// Essential button, always shown
		/// </summary>
		Major = 1
	}
}
