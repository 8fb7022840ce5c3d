using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
	/// <summary>
	/// Container of HtmlHelper.
	/// Filled by view and used in rendering not default templates. 
	/// </summary>
	public class HtmlHelperContainer : IHtmlHelperContainer
	{
		/// <summary>
		/// HtmlHelper.
		/// </summary>
		public HtmlHelper HtmlHelper { get; set; }
	}
}
