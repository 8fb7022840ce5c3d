/*
 * Shared action names, default names and a Castle resolve contract. DEFAULT_FILTER_NAME and
 * DEFAULT_VIEW_SETTING_NAME are the default filterName and viewName of IBaseReadOnlyController's
 * save-to-dashboard actions. ILinkResolveConstraint returns one handler from several candidates or
 * throws.
 */
namespace MiroLin.Web.Controllers.Tools
{
    public static class ControllerConstants
    {
        #region Constants

        public const string LIST_ACTION = "Index";

        public const string EDIT_ACTION = "Edit";

        public const string DETAILS_ACTION = "Details";

        public const string DELETE_ACTION = "Delete";

        public const string DELETE_DETAIL_ACTION = "DeleteDetail";

        public const string CREATE_ACTION = "Create";

	    /// <summary>
	    /// Lower-case, unlike the other action names.
	    /// </summary>
	    public const string DASHBOARD_EDIT_ACTION = "dashboardeditor";

		public const string DEFAULT_FILTER_NAME = "DEFFLTR";

        public const string DEFAULT_VIEW_SETTING_NAME = "DEFVIEW";

        public const string DEFAULT_CARD_NAME = "DefaultCard";

		/// <summary>
		/// Card form layout view names; the base layout name differs only by the Base prefix.
		/// </summary>
		public const string DEFAULT_CARD_LAYOUT_NAME = "_CardFormLayout";

        public const string DEFAULT_BASE_CARD_LAYOUT_NAME = "_BaseCardFormLayout";

        #endregion
    }

	public interface ILinkResolveConstraint
	{
		/// <summary>Returns one of the <paramref name="candidates" /> or throws an error.</summary>
		/// <returns>
		/// Returns one of the <paramref name="candidates" /> or throws an error.
		/// </returns>
		Castle.MicroKernel.IHandler Resolve(System.Collections.Generic.IReadOnlyCollection<Castle.MicroKernel.IHandler> candidates);
	}
}
