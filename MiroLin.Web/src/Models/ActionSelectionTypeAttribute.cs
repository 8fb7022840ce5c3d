namespace MiroLin.Web.Models
{
	/// <summary>
	/// The default value is OneForAll.
	/// </summary>
	public enum ActionForGrid
	{
		OneForAll,
		OneForGrid
	}

	public enum ActionSelectionType
	{
		/// <summary>
		/// None select - for specific actions like [Add*], [Show grouping] etc.
		/// </summary>
		None = 0,
		/// <summary>
        /// For actions requiring only one element to be selected like [Details] etc.
		/// </summary>
		Single,
		/// <summary>
        /// For actions that can work on multiple elements like [Print] etc.
		/// </summary>
		Multiple,
		/// <summary>
        /// For actions that working with multiple selected elements as a whole, like [Add*] etc.
		/// </summary>
		NonSingle,
		/// <summary>
        /// For actions that render or work with entire filter result, like [Export] etc.
		/// </summary>
		Filtered,
		/// <summary>
		/// For actions performed from Card (Заглушка)
		/// </summary>
		CardAction,
		/// <summary>
		/// For actions that could work for None and Single select (like Reset tree state for Grid and filtered Grid or only for filtered grid)
		/// </summary>
		Mixed,
		/// <summary>
        /// Для действий выполняемых с формы настроек SelectView
		/// </summary>
		Configuration,
        /// <summary>
        /// Selected one or more or all elements depending on SelectAll checkbox value. Элемент выбран с помощью чекбокса.
        /// </summary>
        SelectAll
    }
}
