/*
 * Edit controller for XEye policies with a modal for setting up condition pairs. On edit and
 * details cards AddCardScripts asks the policy helper to write condition locale strings and a
 * window.condsPairsConfig object containing advanced condition types, check types, hints and the
 * modal link, and adds a tooltip CSS rule. GetSetupConditionsModal, reached through that link,
 * fills ViewBag with processes, the entity and right names, available conditions and allowed check
 * types, then renders the modal partial over the pairs parsed from condsPairsStr. When no process
 * definitions exist it returns a JSON error object instead of the partial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Models.XEyePolicy;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.XEye;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using Newtonsoft.Json;
using MiroLin.BL.Serialization;
using MiroLin.Tools;
using MiroLin.Tech.BL.Users;
using MiroLin.BL.Localization;
using FastEnumUtility;

namespace BRADEREX.Administration.Web.Controllers
{
    public class XEyePolicyController : BaseEditController<XEyePolicy, XEyePolicyVM, long, XEyePolicyIndexModel,
        ConfiguredCardModel<XEyePolicyViewModelConfigurator>, XEyePolicyRights>
    {
        /// <summary>
        /// Resolved only on the first read of PolicyControllerHelper, so requests that never build
        /// card scripts never create the policy helper.
        /// </summary>
        private readonly Lazy<IPolicyControllerHelper<XEyePolicy, XEyePolicyVM, long>> _policyControllerHelper;

        protected IPolicyControllerHelper<XEyePolicy, XEyePolicyVM, long> PolicyControllerHelper =>
            _policyControllerHelper.Value;

        public XEyePolicyController(Lazy<IBaseEditControllerHelper<XEyePolicy, XEyePolicyVM, long>> controllerHelper,
            Lazy<IPolicyControllerHelper<XEyePolicy, XEyePolicyVM, long>> policyControllerHelper) : 
            base(controllerHelper) => _policyControllerHelper = policyControllerHelper;

        [ReadOnlyContext]
        public ActionResult GetSetupConditionsModal(string classId, string funcRightId, string checkTypes, string condsPairsStr = "")
        {
            IReadOnlyCollection<XEyeProcessDefinition> xEyeProcesses = IocContainer.Get<IRepository<XEyeProcessDefinition, long>>().GetAll();
            // Without processes the caller gets a type/title/text JSON object instead of HTML, so
            // the client has to handle both response kinds.
            if (xEyeProcesses.Count == 0)
            {
                return Json(new
                {
                    type = "error",
                    title = SR.XEyeProcessNotFound,
                    text = SR.SetupCondsErrorProcessNotExist
                });
            }
            // Process ids are sent as culture-invariant strings.
            ViewBag.Processes = xEyeProcesses.Select(p => new { caption = p.Code, id = p.Id.ToStringInvariant() });

            var entityType = ClassesByIdRegistry.GetTypeById(classId);
            // The entity type must carry DisplayEntityNameAttribute, since the result is used
            // without a check.
            ViewBag.EntityName = entityType.GetCustomAttribute<DisplayEntityNameAttribute>().GetEntityDisplayName();
            ViewBag.FuncRightName = IocContainer.Get<IFunctionalRightRepository>().Get(funcRightId).Description;

            // The third argument is true when the raw checkTypes text does not contain the
            // Property check type's string, which is a plain substring test made before checkTypes
            // is parsed as JSON below.
            ViewBag.Conditions = EntityConditionMethods
                    .GetEntityConditionList(entityType, true, !checkTypes.Contains(CheckTypes.Property.ToStringEnum()))
                    .Select(c => new { caption = c.Code, id = c.Id, isAdvanced = c.IsAdvanced, advancedType = c.AdvancedType });

            var selCheckTypes = JSON.DeserializeObject<string[]>(checkTypes);
            // Keeps only CheckType members whose names appear in the parsed array, each with its
            // numeric value and localized caption, so with a one-name array the modal offers a
            // single check type.
            ViewBag.CheckTypes = FastEnum.GetMembers<CheckType>()
                .Where(m => selCheckTypes.Contains(m.Name))
                .Select(m => new
                {
                    value = m.Value,
                    caption = LocalizationHelper.GetEnumElementCaption<CheckType>(m.Name)
                })
                .ToList();

            // A null deserialization result becomes an empty list, so the partial always receives
            // a list.
            var condsPairs = JsonConvert.DeserializeObject<List<XEyePolCondsPair>>(condsPairsStr) ?? new List<XEyePolCondsPair>();
            return PartialView("_XEyePolConditionsPairsModal", condsPairs);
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

        private void AddCardScripts()
        {
            // The locale output is written before the object literal opens, and the helper calls
            // between the opening line and "};" write its members, so their order sets the
            // members' order.
            var sb = PooledStringBuilder.Get(512);
            PolicyControllerHelper.AddCondsLocale(sb);
            sb.AppendLine("window.condsPairsConfig = {");
            PolicyControllerHelper.AddAdvancedConditionTypes(sb);
            PolicyControllerHelper.AddCheckTypes<CheckType>(sb);
            PolicyControllerHelper.AddCheckTypeHints<CheckType>(sb);
            PolicyControllerHelper.AddApplicabilityHint(sb);
            PolicyControllerHelper.AddCondsModalUrl(sb, Url.Action(nameof(GetSetupConditionsModal)));
            sb.Append("};");
            JavascriptHelper.AddCustomCardScript(ViewData, "condsPairsConfig", PooledStringBuilder.GetStringAndRelease(sb));

            // Lets card tooltips grow to the full width of their container.
            JavascriptHelper.AddCardInlineCss(ViewData, ".tooltip-inner { max-width: 100% !important }");
        }
    }
}
