/*
 * Serves the spot exchange card, which has attachments. Clone actions switch to add mode when the
 * exchange has a parent transaction. The card's JavaScript gets window globals: localized
 * captions, endpoint URLs, form element selectors and enum values. Three AJAX endpoints supply a
 * delivery date (transaction date plus the type's delivery days), rendered info boxes per account,
 * and the code of a looked-up entity. GetPropertiesScript embeds the URLs of GetDeliveryDate and
 * LoadInfoBoxesForAccount, which is how the client reaches those two actions.
 */
using BRADEREX.Cash.BL.Data.Exchange;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.Web.Models.Exchange;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.Web.Controllers
{
    public class SpotExchangeController : EntityWithAttachmentsController<SpotExchange, SpotExchangeVM, long, SpotExchangeIndexModel,
        SpotExchangeCardModel, SpotExchangeFileStore, SpotExchangeRights>
    {
        public SpotExchangeController(Lazy<IEntityWithAttachmentsControllerHelper<SpotExchange, SpotExchangeVM, long, SpotExchangeFileStore>> controllerHelper) : base(controllerHelper)
        {
        }

        /// <summary>
        /// Only a non-null base result is ever changed, and only when the entity is an
        /// EntityWithExtenders&lt;SpotExchangeVM, long&gt; with a non-null Entity. In every other
        /// case the base value, including null, is returned unchanged.
        /// </summary>
        protected override int? GetActionsAvailability(object entity, int? defaultAvailability, string actionName)
        {
            var baseMenuLink = base.GetActionsAvailability(entity, defaultAvailability, actionName);
            var actionsModel = entity as EntityWithExtenders<SpotExchangeVM, long>;

            if (baseMenuLink != null && actionsModel?.Entity != null)
            {
                // The comparison is ordinal and case-sensitive, so "CloneX" matches but "clone"
                // does not. A null actionName yields null, and null == true is false.
                if (actionsModel.Entity.ParentTransaction != null && actionName?.StartsWith("Clone", StringComparison.InvariantCulture) == true)
                {
                    return 1; // mode 1: the new-entity (add) mode, as ActionsFactory gives it
                }

                return baseMenuLink;
            }

            return baseMenuLink;
        }

        #region Javascript

        /// <summary>
        /// Static, so it is shared by all controller instances and requests. It is filled on the
        /// first call to GetPropertiesScript and reused after that. It holds only URLs, selectors
        /// and enum strings, never the localized captions.
        /// </summary>
        private static string _propsScript;

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            // Edit mode passes true, so the script sets window.editableMode = 1. Details mode
            // passes false and leaves the flag unset.
            InitializeScripts(true);
        }

        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            InitializeScripts(false);
        }

        protected virtual void InitializeScripts(bool editable)
        {
            // Registered under the key "spotExchangeProperties" before the two card scripts are
            // added.
            JavascriptHelper.AddCustomCardScript(ViewData, "spotExchangeProperties", GetPropertiesScript(editable));
            JavascriptHelper.AddCardScript(ViewData, "availabilityConditionRules");
            JavascriptHelper.AddCardScript(ViewData, "spotExchangeCard");
        }

        #region InitScript

        /// <summary>
        /// Returns the cached part followed by the per-call part. The cached part assigns
        /// window.properties = {...}. The per-call part then adds categories and partyTypeCompany
        /// to that object. Putting the cached part first keeps the object literal from wiping out
        /// those two additions.
        /// </summary>
        private static string GetPropertiesScript(bool editable)
        {
            // Empty in details mode, so nothing is emitted for the flag there.
            var editable1 = editable ? "window.editableMode = 1;" : string.Empty;
            var sb = PooledStringBuilder.Get();

            // Captions are looked up through LocalizationHelper on every call rather than cached.
            sb.Append("window.properties.categories = {").
                AddJsProperty("buy", LocalizationHelper.GetEnumElementCaption(CashTransactionSubCategory.Buy)).Append(',').
                AddJsProperty("sell", LocalizationHelper.GetEnumElementCaption(CashTransactionSubCategory.Sell)).Append("};");
            sb.Append("window.properties.partyTypeCompany = \"").Append(LocalizationHelper.GetEnumElementCaption(PartyType.Company)).Append("\";");
            // The builder is released here, so a fresh one is taken before building the cached
            // part.
            editable1 += sb.GetStringAndRelease();

            // On a cache hit, the URL and selector part is reused and only the flag and captions
            // are new.
            if (!string.IsNullOrEmpty(_propsScript))
            {
                return _propsScript + editable1;
            }

            sb = PooledStringBuilder.Get();
            // The lambdas pass null arguments only so the action can be named. Only the generated
            // link is used, and the actions are not invoked here.
            sb.Append("window.loadInfoBoxesUrl = ").Append('"').Append(ControllerTools.GetControllerActionLink<SpotExchangeController>(a => a.LoadInfoBoxesForAccount(null))).Append("\";");
            sb.Append("window.getDeliveryDateUrl = ").Append('"').Append(ControllerTools.GetControllerActionLink<SpotExchangeController>(a => a.GetDeliveryDate(null, null))).Append("\";");
            // Each selector is "#" plus the HTML id generated from the property path, plus
            // "_SSL_Id" for lookup fields. GenerateIdFromName turns dots into underscores, so a
            // path "Entity.InitialAccount" gives "#Entity_InitialAccount_SSL_Id".
            sb.Append("window.participants = {").
                AddJsProperty("initialAccount", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.InitialAccount)) + "_SSL_Id").Append(',').
                AddJsProperty("cntrvAccount", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.CntrvAccount)) + "_SSL_Id").Append("};");
            // trnDateName and deliveryDateName carry raw property paths rather than "#" selectors.
            // AddJsObject nests the string forms of the IntercoFlowsType and
            // IntercoFlowsCurrenciesType values under intercoFlowsTypes and intercoCcyTypes.
            sb.Append("window.properties = {").
                AddJsProperty("trnDateName", BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.TrnDate)).Append(',').
                AddJsProperty("deliveryDateName", BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.DeliveryDate)).Append(',').
                AddJsProperty("trnType", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.Type)) + "_SSL_Id").Append(',').
                AddJsProperty("category", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.Category))).Append(',').
                AddJsProperty("trnIsDebit", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.TrnIsDebit))).Append(',').
                AddJsProperty("cntrvIsDebit", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.CntrvIsDebit))).Append(',').
                AddJsProperty("trnDirection", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.TrnDirection))).Append(',').
                AddJsProperty("cntrvDirection", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.CntrvDirection))).Append(',').
                AddJsProperty("intercoAccounts", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.IntercoAccounts))).Append(',').
                AddJsProperty("intercoFlowsType", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.IntercoFlowsType))).Append(',').
                AddJsObject("intercoFlowsTypes", () => sb.
                    AddJsProperty("company", IntercoFlowsType.Company.ToStringEnum()).Append(',').
                    AddJsProperty("counterparty", IntercoFlowsType.Counterparty.ToStringEnum()).Append(',').
                    AddJsProperty("both", IntercoFlowsType.Both.ToStringEnum())).Append(',').
                AddJsProperty("intercoCcyType", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.IntercoCcyType))).Append(',').
                AddJsObject("intercoCcyTypes", () => sb.
                    AddJsProperty("initial", IntercoFlowsCurrenciesType.Initial.ToStringEnum()).Append(',').
                    AddJsProperty("cntrv", IntercoFlowsCurrenciesType.Cntrv.ToStringEnum()).Append(',').
                    AddJsProperty("both", IntercoFlowsCurrenciesType.Both.ToStringEnum())).Append(',').
                AddJsProperty("intercoInitialAccountCmp", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.IntercoInitialAccountCmp)) + "_SSL_Id").Append(',').
                AddJsProperty("intercoInitialAccountCntrp", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.IntercoInitialAccountCntrp)) + "_SSL_Id").Append(',').
                AddJsProperty("intercoCntrvAccountCmp", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.IntercoCntrvAccountCmp)) + "_SSL_Id").Append(',').
                AddJsProperty("intercoCntrvAccountCntrp", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.IntercoCntrvAccountCntrp)) + "_SSL_Id").Append(',').
                AddJsProperty("sideBPartyType", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.SideBPartyType))).Append(',').
                AddJsProperty("mirror", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.Mirror))).Append(',').
                AddJsProperty("mirrorInitialAccount", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.MirrorInitialAccount)) + "_SSL_Id").Append(',').
                AddJsProperty("mirrorCntrvAccount", "#" + HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<SpotExchangeVM, long>>(ent => ent.Entity.MirrorCntrvAccount)) + "_SSL_Id").Append("};");

            // Stored without the flag or captions, so one cached value serves both modes.
            _propsScript = sb.GetStringAndRelease();
            return _propsScript + editable1;
        }

        #endregion

        #endregion

        /// <summary>
        /// DateTime.Parse throws if trnDate is null or cannot be read in the user's date culture. A
        /// null typeId, or an id with no matching type, returns the parsed date unchanged. For
        /// example, a type with Delivery 2 moves a date two days later. The result is formatted
        /// with ShortDateFormat and Cult.Cur(), and AllowGet lets the client fetch it by GET.
        /// </summary>
        public JsonResult GetDeliveryDate(string trnDate, int? typeId)
        {
            var cult = UserCultureLocalizationHelper.GetDateNumberCulture();
            var date = DateTime.Parse(trnDate, cult);

            if (typeId != null)
            {
                var trnType = IocContainer.Get<IRepository<CashTransactionType, int>>().Get(typeId.Value, EagerLoadingMode.FirstLevelRelations);
                if (trnType != null)
                {
                    date = date.AddDays(trnType.Delivery);
                }
            }
            return Json(new { Date = date.ToString(UserCultureLocalizationHelper.ShortDateFormat, Cult.Cur()) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns a JSON object that maps each account id to the HTML of the "_InfoBoxes" view.
        /// The view's model is a list of the account's currency id and identifier value. A null or
        /// empty id array, or no accounts found, returns an empty result.
        /// </summary>
        public ActionResult LoadInfoBoxesForAccount(long[] accountIds)
        {
            if (accountIds == null || accountIds.Length == 0)
            {
                return new EmptyResult();
            }

            // Distinct drops repeated ids before the lookup, which keeps model.Add from being
            // handed the same key twice for a repeated input id.
            var accounts = IocContainer.Get<IRepository<AccountBase, long>>().GetByIds(accountIds.Distinct().AsReadOnlyCollection());

            if (accounts.Count == 0)
            {
                return new EmptyResult();
            }

            var model = new Dictionary<long, string>();

            // Cast throws InvalidCastException if any loaded account does not implement
            // IRealAccount.
            foreach (var account in accounts.Cast<IRealAccount>())
            {
                var identifierValue = RealAccountHelper.AccountIdValueGet(account.Identifiers.ToList());
                var data = new List<string> { account.Currency.Id, identifierValue };
                var result = ControllerContext.RenderViewToString("_InfoBoxes", data);
                model.Add((long)account.Id, result);
            }

            // No JsonRequestBehavior is given, so MVC refuses this JSON for GET requests and the
            // endpoint answers POST.
            return Json(model);
        }

        /// <summary>
        /// entityType is an assembly-qualified or resolvable type name looked up with Type.GetType.
        /// The loaded entity must be an IEntityExtender whose Master implements IEntityWithCode.
        /// Its Code is returned as plain text. An empty type name, a non-extender entity or a
        /// Master without a code returns an empty result.
        /// </summary>
        public ActionResult ValidateLookupValue(string entityType, long entityId)
        {
            if (string.IsNullOrEmpty(entityType))
            {
                return new EmptyResult();
            }

            var entityModel = RepositoryHelper.GetRepositoryByType(Type.GetType(entityType)).Get(entityId, EagerLoadingMode.FirstLevelRelations) as IEntityExtender;

            if (entityModel != null)
            {
                var entity = entityModel.Master as IEntityWithCode;

                if (entity == null)
                {
                    return new EmptyResult();
                }

                return Content(entity.Code);
            }

            return new EmptyResult();
        }
    }
}
