using System;
using System.Linq;

namespace MiroLin.Web.ActionFilters
{
	/// <summary>
	/// Only methods can carry this; it holds where a card form posts back to.
	/// </summary>
	[AttributeUsage( AttributeTargets.Method )]
	public sealed class HtmlFormSettingsAttribute : Attribute
	{
		private string _submitUrlController;

		private const string _CONTROLLER = "CONTROLLER";

		/// <summary>
		/// This is a lookup key, and its text differs from the class name; anything reading it must
		/// use this exact string.
		/// </summary>
		public const string KEY = "CardSubmitActionAttribute";

		/// <summary>
		/// Action name for the form submit URL. Optional, default is "Index".
		/// </summary>
		public string SubmitUrlAction { get; set; }

		/// <summary>
		/// Controller name for the form submit URL. Optional, default is current controller name.
		/// </summary>
		public string SubmitUrlController
		{
			get => _submitUrlController;
			// A trailing "Controller" in any letter case is removed, so "OrdersController" is
			// stored as "Orders". A null value stays null.
			set => _submitUrlController = value?.ToUpperInvariant().EndsWith(_CONTROLLER, System.StringComparison.InvariantCulture) == true
				? value.Remove( value.Length - _CONTROLLER.Length, _CONTROLLER.Length )
				: value;
		}

		public string SubmitUrlArea { get; set; }

		/// <summary>The settings of the action that showed the card (the route's action of its controller), null when it has none.</summary>
		public static HtmlFormSettingsAttribute Of(System.Web.Mvc.ControllerContext context) =>
			context.Controller.GetType().GetMethods().Where(m => string.Equals(m.Name, context.RouteData.GetRequiredString("action"), StringComparison.OrdinalIgnoreCase))
				.Select(m => (HtmlFormSettingsAttribute)GetCustomAttribute(m, typeof(HtmlFormSettingsAttribute))).FirstOrDefault(a => a != null);
	}
}
