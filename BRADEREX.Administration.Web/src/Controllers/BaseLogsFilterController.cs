/*
 * Edit controller for the filter entity of the system-logs portlet. It reuses the generic edit
 * pipeline of its base class and changes only two steps. While the edit card's scripts are set up,
 * it adds the filter card script and publishes the layout-list URL to the page. When the entity is
 * loaded for editing, it detaches that entity from the data session before returning it.
 */
using System;
using System.Linq.Expressions;
using System.Text;
using System.Web.Mvc;

using MiroLin.BL.Logging;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Dashboards.BaseLogsPortlet;
using MiroLin.Tech.BL.Logging;
using MiroLin.Tools;
using MiroLin.Web;
using BRADEREX.Administration.Web.Models.BaseLogsPortlet;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.Widgets;
using MiroLin.BL.Localization;

namespace BRADEREX.Administration.Web.Controllers
{
	using MiroLin.Web.Controllers.BaseController;

	/// <summary>
	/// Контроллер для фильтров портлета о журналах системы.
	/// </summary>
	[DisplayEntityName("EntityName_BaseLogFilterPortletFilter", typeof(MiroLin.Tech.BL.SR))]
	public class BaseLogsFilterController
		: BaseEditController<
			BaseLogsPortletFilter, BaseLogsPortletFilter, long,
			BaseLogsPortletFilterIndexModel,
			ConfiguredCardModel<BaseLogsPortletFilterVmConfigurator>,
			BaseLogsPortletRights
		>
	{
		#region CTOR

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="controllerHelper">Хелпер контроллера.</param>
		public BaseLogsFilterController(Lazy<IBaseEditControllerHelper<BaseLogsPortletFilter, BaseLogsPortletFilter, long>> controllerHelper)
			: base(controllerHelper)
		{
		}

		#endregion CTOR

		#region Methods

		/// <seealso cref="BaseController.BaseDetailsController{TModel,TId,TIndexModel,TCardModel}.InitializeScriptsForEdit" />
		protected override void InitializeScriptsForEdit()
		{
			// The base registration runs first; the lines below only add to it.
			base.InitializeScriptsForEdit();

			JavascriptHelper.AddCardScript(ViewData, "basePortletFilterCard");

			StringBuilder strBuilder = new StringBuilder();
			// The link is built from an expression with a placeholder argument of 0, and any
			// trailing "/" characters are trimmed from the result.
			string url = ControllerTools.GetControllerActionLink<BaseLogsController>(t => t.LayoutConfigurationList(0)).TrimEnd("/");
			// Produces a single statement of the form window.layoutListUrl = '<url>', with no
			// trailing semicolon.
			strBuilder.Append("window.layoutListUrl = '").Append(url).Append('\'');
			JavascriptHelper.AddCustomCardScript(ViewData, "customFilterCardScripts", strBuilder.ToString());
		}

		protected override object GetEntityForEdit(long id)
		{
			// The base result is cast to EntityWithExtenders; an object of any other type makes
			// this cast throw InvalidCastException.
			EntityWithExtenders<BaseLogsPortletFilter, long> entity = (EntityWithExtenders<BaseLogsPortletFilter, long>)base.GetEntityForEdit(id);
			// Evicting removes the entity from the current data session's tracking, so the
			// instance handed to the edit card is detached from that session.
			IocContainer.Get<ISessionHelper>().Evict(entity);
			return entity;
		}

		#endregion Methods
	}
}
