/*
 * Serves the security policy card: editing and viewing policies, plus a modal for setting
 * condition and check-type pairs. GetSetupConditionsModal fills ViewBag with the entity name, the
 * functional right's description, the entity's conditions, time zones and the chosen check types.
 * It then renders the posted pairs in a partial view. The edit and details pages both get the same
 * scripts, including a window.condsPairsConfig object whose modal URL points back at
 * GetSetupConditionsModal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Models.SecurityPolicyModels;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.DateAndTime;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Administration.Web.Controllers
{
	public class SecurityPolicyController : BaseEditController<SecurityPolicy, SecurityPolicy, long, SecurityPolicyIndexModel, ConfiguredCardModel<SecurityPolicyViewModelConfigurator>, SecurityPolicyRights>
	{
		/// <summary>
		/// Resolved on first use of PolicyControllerHelper, which only AddCardScripts does.
		/// </summary>
		private readonly Lazy<IPolicyControllerHelper<SecurityPolicy, SecurityPolicy, long>> _policyControllerHelper;

		protected IPolicyControllerHelper<SecurityPolicy, SecurityPolicy, long> PolicyControllerHelper => _policyControllerHelper.Value;

		public SecurityPolicyController(Lazy<IBaseEditControllerHelper<SecurityPolicy, SecurityPolicy, long>> controllerHelper, Lazy<IPolicyControllerHelper<SecurityPolicy, SecurityPolicy, long>> policyControllerHelper) : base(controllerHelper)
		{
			_policyControllerHelper = policyControllerHelper;
		}

		/// <summary>
		/// checkTypes is a JSON array of CheckType names, and condsPairsStr is the JSON of the
		/// current pairs.
		/// </summary>
		[ReadOnlyContext]
		public ActionResult GetSetupConditionsModal(string classId, string funcRightId, string checkTypes, string condsPairsStr = "")
		{
			Type typeById = ClassesByIdRegistry.GetTypeById(classId);
			ViewBag.EntityName = typeById.GetCustomAttribute<DisplayEntityNameAttribute>().GetEntityDisplayName();
			ViewBag.FuncRightName = IocContainer.Get<IFunctionalRightRepository>().Get(funcRightId, EagerLoadingMode.FirstLevelRelations).Description;
			// This tests the raw JSON text of checkTypes, before parsing, for the NonApplicable
			// name; the result is passed as the second flag of GetEntityConditionList.
			ViewBag.Conditions = (from c in typeById.GetEntityConditionList(true, !checkTypes.Contains(CheckTypes.NonApplicable.ToStringEnum()))
						  select new
						  {
							  // IsDefault marks only the always-true condition.
							  Name = c.Code,
							  Id = c.Id,
							  IsDefault = c.Id == EntityConditionMethods.AlwaysTrueCondition.Id,
							  IsAdvanced = c.IsAdvanced,
							  AdvancedType = c.AdvancedType,
							  DependsONRootEntity = c.DependsONRootEntity,
							  TimeZoneId = c.TimeZoneId
						  }).ToList();
			ViewBag.TimeZones = (from tz in TimeZonesHelper.GetTimeZones()
						 select new
						 {
							 Id = tz.Id,
							 Name = tz.DisplayName
						 }).ToList();
			// Only CheckType members whose names appear in the parsed array are offered; each
			// carries its enum value as Id and a localized caption as Name.
			string[] selCheckTypes = JSON.DeserializeObject<string[]>(checkTypes);
			ViewBag.CheckTypes = (from m in FastEnumUtility.FastEnum.GetMembers<CheckType>()
						  where selCheckTypes.Contains(m.Name)
						  select new
						  {
							  Id = m.Value,
							  Name = LocalizationHelper.GetEnumElementCaption<CheckType>(m.Name)
						  }).ToList();
			// When the pairs deserialize to null, the modal opens with an empty list.
			return PartialView("_SecPolConditionsPairsModal", JSON.DeserializeObject<List<SecPolCondsPair>>(condsPairsStr) ?? new List<SecPolCondsPair>());
		}

		protected override object GetEntityForCreate()
		{
			return IocContainer.Get<IRepository<SecurityPolicy, long>>().CreateNewTemplateWithAllExtenders(false);
		}

		protected override object GetEntityForEdit(long id)
		{
			// Security entries are initialized (with false) on the entity from one base call; the
			// object returned comes from a second base.GetEntityForEdit call.
			SecurityManagerEx.InitializeSecuritiesByForPolicy((SecurityPolicy)((IEntityWithExtenders)base.GetEntityForEdit(id)).Entity, false);
			return base.GetEntityForEdit(id);
		}

		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			AddCardScripts();
		}

		protected override void InitializeScriptsForDetails()
		{
			base.InitializeScriptsForDetails();
			AddCardScripts();
		}

		/// <summary>
		/// Edit and details share these scripts, so both cards get the same condsPairsConfig.
		/// </summary>
		private void AddCardScripts()
		{
			JavascriptHelper.AddCardScript(base.ViewData, "securityPolicy");
			StringBuilder stringBuilder = PooledStringBuilder.Get(512);
			// The locale is appended before the object literal opens, so it is not part of
			// condsPairsConfig.
			PolicyControllerHelper.AddCondsLocale(stringBuilder);
			stringBuilder.AppendLine("window.condsPairsConfig = {");
			PolicyControllerHelper.AddAdvancedConditionTypes(stringBuilder);
			PolicyControllerHelper.AddCheckTypes<CheckType>(stringBuilder);
			PolicyControllerHelper.AddCheckTypeHints<CheckType>(stringBuilder);
			PolicyControllerHelper.AddApplicabilityHint(stringBuilder);
			PolicyControllerHelper.AddAvailabilityHint(stringBuilder);
			PolicyControllerHelper.AddCondsModalUrl(stringBuilder, base.Url.Action("GetSetupConditionsModal"));
			// Every helper call between the opening line and this closing brace adds to the object
			// literal; a new member must go between them.
			stringBuilder.Append("};");
			// GetStringAndRelease returns the pooled builder, so it must not be used after this
			// call.
			JavascriptHelper.AddCustomCardScript(base.ViewData, "condsPairsConfig", stringBuilder.GetStringAndRelease());
			// Lets tooltips, used for the hints above, take the full available width.
			JavascriptHelper.AddCardInlineCss(base.ViewData, ".tooltip-inner { max-width: 100% !important }");
		}
	}
}
