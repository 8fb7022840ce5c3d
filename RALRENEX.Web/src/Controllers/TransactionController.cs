/*
 * Generic MVC base controller for transaction entities that carry attachments. It adds JSON
 * endpoints that render info-box partial views, plus single-entity actions that recalculate
 * currency rates, recalculate interest rates or post cash flows. The info-box actions get
 * repositories from IocContainer, compute their figures, render a partial view to a string and
 * return it inside a JSON payload. Every single-entity action first loads the entity with its
 * extenders, then sets CurrentMethod and runs its work. The detail-screen actions run the work
 * through TryDoActionWithoutRedirect and DoActionWithExceptionsHandling. The grid variant instead
 * catches exceptions itself and turns them into a ledger warning.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Modularity;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web.Models.CreditLines;
using RALRENEX.Web.Models.Transactions;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Intercompany;
using MiroLin.Tech.BL.Localization;
using MiroLin.Web.ViewModelConfiguration;

namespace RALRENEX.Web.Controllers
{
    /// <summary>
    /// TTrn is the stored transaction and TTrnVM its view model, which derives from TTrn. TSchedule
    /// is a payment schedule bound to TTrn. The remaining parameters fix the grid model, card
    /// model, attachment store and rights container passed to the base controller.
    /// </summary>
    public abstract class TransactionController<TTrn, TTrnVM, TSchedule, TGridModel, TCardModel, TFileStorage, TFRContainer> :
            EntityWithAttachmentsController<TTrn, TTrnVM, long, TGridModel, TCardModel, TFileStorage, TFRContainer>, ITransactionDIController
            where TTrn : BaseTransactionDI, ITrnWithRenegotiations, IEntityWithAttachments<TFileStorage>, ITrnWithSchedule<TSchedule>, ITrnWithGlobalSchedule<TSchedule>, new()
            where TTrnVM : TTrn, IBaseTransactionVM, IEntityWithAttachments<TFileStorage>, new()
            where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
            where TGridModel : BaseReadOnlyModel<TTrnVM, long>
            where TCardModel : MiroLin.Web.Models.CardModel.DefaultCardModel, new()
            where TFileStorage : IEntityWithAttachment<AttachedFileStore>, new()
            where TFRContainer : MiroLin.Tech.BL.Security.FunctionalRightsContainer, MiroLin.Tech.BL.Security.Rights.ICRUDRights
    {
        protected TransactionController(Lazy<IEntityWithAttachmentsControllerHelper<TTrn, TTrnVM, long, TFileStorage>> controllerHelper)
            : base(controllerHelper)
        {

        }

        /// <summary>
        /// Загружаем инфобоксы, если счет выбран из родного справочника
        /// </summary>
        public ActionResult LoadInfoBoxesForAccount(long[] accountIds)
        {
            // A null or empty id array yields an EmptyResult rather than an empty JSON object.
            if (accountIds == null || accountIds.Length <= 0)
                return new EmptyResult();

            // Duplicate ids are collapsed before the lookup. This matters because result.Add below
            // throws on a repeated key.
            var accounts = IocContainer.Get<IRepository<AccountBase, long>>()
                .GetByIds(accountIds.Distinct().AsReadOnlyCollection());

            if (accounts == null || !accounts.Any())
                return new EmptyResult();

            // Only the first loaded account is tested. If it is an IntercoAccount, nothing is
            // rendered for the whole batch.
            if (accounts[0] is IntercoAccount)
                return new EmptyResult();

            var result = new Dictionary<long, string>();

            // Every account must implement IRealAccount, because Cast throws InvalidCastException
            // on any element that does not.
            foreach (var account in accounts.Cast<IRealAccount>())
            {
                string accountIdIso = RealAccountHelper.AccountIdValueGet(account.Identifiers.ToList());
                var ccyId = account.Currency.Id;


                // The partial view receives a two-item string list: the currency id first, then
                // the identifier value built from the account's identifiers.
                var infoBoxViewModel = new List<string>
                {
                    ccyId,
                    accountIdIso,
                };

                string infoBoxesHtml = ControllerContext.RenderViewToString("_InfoBoxes", infoBoxViewModel);

                // Boxes are keyed by entity id, so the JSON maps each account id to its rendered
                // HTML.
                result.Add((long)((IEntity)account).Id, infoBoxesHtml);
            }

            // Json is called without JsonRequestBehavior.AllowGet, so in ASP.NET MVC this action
            // only answers non-GET requests.
            return Json(result);
        }


        /// <summary>
        /// Загружаем инфобоксы, если линия выбириается из родных аккаунтов
        /// </summary>
        public ActionResult LoadInfoBoxesForFinLine(
            long finLineDetailId,
            string renegotiationGroup,
            decimal trnAmount,
            int trnTypeId,
            int trnCompanyId,
            int trnCounterpartyId,
            DateTime trnStartDate)
        {
            var selectedGlobalLimit = IocContainer.Get<IRepository<FinancialLineDetail, long>>().Get(finLineDetailId, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);

            if (selectedGlobalLimit == null)
                return new EmptyResult();


            //Инфоблок лимита
            var finLine = selectedGlobalLimit.FinancialLine;

            // Collects transactions from every detail of the line. It excludes the caller's own
            // renegotiation group and keeps only transactions active on trnStartDate, meaning
            // StartDate <= date < EndDate. It then keeps one transaction per group: the one with
            // the earliest StartDate, with the first seen winning ties. For example, a group with
            // members starting on day 5 and day 20, both still open on day 30, contributes only
            // the day 5 member. This is a deferred query, so it is re-evaluated at each
            // enumeration.
            var renegTrns = finLine.Details
                .SelectMany(x => x.Transactions)
                .Where(x => x.RenegotiationGroup != renegotiationGroup &&
                    x.Properties.StartDate <= trnStartDate &&
                    x.Properties.EndDate > trnStartDate)
                .GroupBy(
                    x => x.RenegotiationGroup,
                    (_, v) => v.Aggregate((bestTrn, currTrn) => currTrn.Properties.StartDate < bestTrn.Properties.StartDate ? currTrn : bestTrn));

            // Grouping by subcategory lets one repository be resolved per subcategory instead of
            // per transaction.
            var renegTrNsGroupedBySubCat = renegTrns.GroupBy(
                x => x.GeneralInfo.Type.SubCategory,
                (s, t) => new { key = s, value = t.ToList() });

            var trnOPsByTrnIds = new Dictionary<long, decimal>();

            foreach (var group in renegTrNsGroupedBySubCat)
            {
                var trnBL = RepositoryHelper.GetRepositoryByType(group.key.GetTrnTypeBySubCategory()) as IDITransactionBaseRepository;

                foreach (var trn in group.value)
                {
                    // The outstanding principal on trnStartDate is converted with both rates. For
                    // example, principal 1000 with FinLineRate 2 and AppliedRate 0.5 stores 1000.
                    // The stored value is keyed by transaction id for the sums below.
                    var opOnExpDate = trnBL.GetOutstandingPrincipalOnDate(trn, trnStartDate);
                    trnOPsByTrnIds.Add(
                        trn.Id,
                        opOnExpDate * trn.Properties.FinLineRate * trn.FinancialLine.AppliedRate);
                }
            }

            // Keeps details in the selected detail's currency. A null TrnType, Company or
            // Counterparty on a detail acts as a wildcard; a set value must equal the
            // transaction's type, company or counterparty id.
            var validDetails = finLine.Details.Where(
                    x => x.Currency.Id == selectedGlobalLimit.Currency.Id &&
                        (x.TrnType == null || x.TrnType.Id == trnTypeId) &&
                        (x.Company == null || x.Company.Id == trnCompanyId) &&
                        (x.Counterparty == null || x.Counterparty.Id == trnCounterpartyId)).ToList();

            // These ids feed the membership filter on prior transactions inside the loop.
            var oneCcyDetails = finLine.Details.Where(x => x.Currency.Id == selectedGlobalLimit.Currency.Id);
            var oneCcyDetailIds = oneCcyDetails.Select(x => x.Id);

            decimal? limitAmountDetail = null;

            foreach (var validDetail in validDetails)
            {
                var trnIdsOfDetail = validDetail.Transactions.Select(x => x.Id);

                // Prior usage for a detail sums the stored amounts of the kept transactions that
                // share its type, company or counterparty, or that belong to the detail itself. A
                // null criterion on the detail never matches, because comparing an id with null is
                // false. Each stored amount is divided back by AppliedRate: stored 1000 with
                // AppliedRate 0.5 counts as 2000.
                var prevOPs = renegTrns
                    .Where(x =>
                        oneCcyDetailIds.Contains(x.FinancialLine.Id) &&
                        (x.GeneralInfo.Type.Id == validDetail.TrnType?.Id ||
                        x.Participants.Company.Id == validDetail.Company?.Id ||
                        x.Participants.Counterparty.Id == validDetail.Counterparty?.Id ||
                        trnIdsOfDetail.Contains(x.Id)
                        ))
                    .Sum(x => trnOPsByTrnIds[x.Id] / x.FinancialLine.AppliedRate);

                // The detail's remaining capacity is its Amount minus prior usage. The loop keeps
                // the smallest remaining capacity across all valid details.
                var ccyDetailUse = validDetail.Amount - prevOPs;

                if (limitAmountDetail == null || limitAmountDetail > ccyDetailUse)
                    limitAmountDetail = ccyDetailUse;
            }

            //Расчет текущих детальных показателей
            var limitAmountD = limitAmountDetail.GetValueOrDefault();
            // With no valid details, limitAmountDetail stays null and the detail limit becomes 0.
            // The detail usage is only the new amount, so a limit of 5000 with trnAmount 1200
            // leaves 3800 available.
            var useAmountD = trnAmount;
            var availableAmountD = limitAmountD - trnAmount;

            //Расчет общих показателей
            var limitUse = trnOPsByTrnIds.Sum(x => x.Value) + trnAmount * selectedGlobalLimit.AppliedRate;
            // Line-level usage adds the new amount, converted with the selected detail's
            // AppliedRate, to all converted principals. For example, 3000 already used plus 1000
            // at rate 1.5 gives 4500; against a line Amount of 10000 that leaves 5500 available.
            var limitAvailable = finLine.Amount - limitUse;

            ////Заполняем модель
            var model = new FinancialLineInfoModel
            {
                Code = finLine.Code,
                Description = finLine.Description,
                FinancialLineName = finLine is CreditLine ? RALRENEX.BL.SR.CreditLine : RALRENEX.BL.SR.AuthorizationLine,
                LimitCcyDetail = selectedGlobalLimit.Currency.Id,
                LimitAmountDetail = UserCultureLocalizationHelper.GetDecimalString(limitAmountD, selectedGlobalLimit.Currency.DecimalsNumber),
                UseCcyDetail = selectedGlobalLimit.Currency.Id,
                UseAmountDetail = UserCultureLocalizationHelper.GetDecimalString(useAmountD, selectedGlobalLimit.Currency.DecimalsNumber),
                AvailableCcyDetail = selectedGlobalLimit.Currency.Id,
                AvailableAmountDetail = UserCultureLocalizationHelper.GetDecimalString(availableAmountD, selectedGlobalLimit.Currency.DecimalsNumber),
                LimitCcy = finLine.Currency.Id,
                LimitAmount = UserCultureLocalizationHelper.GetDecimalString(finLine.Amount, finLine.Currency.DecimalsNumber),
                UseCcy = finLine.Currency.Id,
                UseAmount = UserCultureLocalizationHelper.GetDecimalString(limitUse, finLine.Currency.DecimalsNumber),
                AvailableCcy = finLine.Currency.Id,
                AvailableAmount = UserCultureLocalizationHelper.GetDecimalString(limitAvailable, finLine.Currency.DecimalsNumber),
                ValidFrom = selectedGlobalLimit.FinancialLine.ValidityFrom.ToString(UserCultureLocalizationHelper.ShortDateFormat, Cult.Cur()),
                ValidTo = selectedGlobalLimit.FinancialLine.ValidityTo.ToString(UserCultureLocalizationHelper.ShortDateFormat, Cult.Cur()),
            };


            // Amounts are formatted with each currency's decimal count before rendering, and dates
            // use the current culture's short format.
            string infoBoxesHtml = ControllerContext.RenderViewToString("_FinLineInfoBoxes", model);

            // isExceeded is set when either the line-level or the detail-level availability is
            // negative. accounts is null when the line covers all accounts; otherwise it lists the
            // ids of the line's accounts. The cast to IEnumerable<long> gives both branches of the
            // conditional a common type.
            return Json(new
            {
                result = "success",
                infoBoxes = infoBoxesHtml,
                ccyDetail = selectedGlobalLimit.Currency.Id,
                isExceeded = limitAvailable < 0 || availableAmountD < 0,
                accounts = selectedGlobalLimit.FinancialLine.AllAccounts ? (IEnumerable<long>)null : selectedGlobalLimit.FinancialLine.Accounts.Select(x => x.Id),
            });
        }

        public ActionResult ValidateLookupValue(string entityType, int entityId)
        {
            if (string.IsNullOrEmpty(entityType))
                return new EmptyResult();

            // Type.GetType returns null for a name it cannot resolve. A type outside the calling
            // assembly or mscorlib needs an assembly-qualified name.
            var type = Type.GetType(entityType);
            var repository = RepositoryHelper.GetRepositoryByType(type);
            // Content is returned only when the loaded entity is an IEntityExtender whose Master
            // exposes a code. In every other case the response is empty.
            if (repository.Get(entityId, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations) is IEntityExtender entity &&
                entity.Master is IEntityWithCode entityWithCode)
                return Content(entityWithCode.Code);

            return new EmptyResult();
        }

        /// <summary>
        /// Обновление вал. курсов
        /// </summary>
        [DisplayEntityName("UpdateCurrencyRates", typeof(SR))]
        public virtual ActionResult UpdateCurrencyRatesSingle(long id, bool updateFees)
        {
            // result stays null when the work finishes without returning a result, and that null
            // triggers the redirect at the end.
            ActionResult result = null;

            var redirectUrl = GetRedirect();
            var entityWithExtenders = ControllerHelper.GetDBEntityWithExtenders(id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
            // The 404 is thrown inside DoActionWithExceptionsHandling so it goes through the
            // shared error handling. If that handling returns nothing, the user is redirected. The
            // extra check tests whether the redirect URL contains the id formatted with the
            // invariant culture.
            if (entityWithExtenders == null)
                return DoActionWithExceptionsHandling(() => { throw new HttpException(404, MiroLin.BL.SR.EntityNotFound); }, id, false) ??
                    RedirectTo(redirectUrl, additionalRedirectUrlCheck: () => redirectUrl.Contains(id.ToString(Cult.Inv())));

            // CurrentMethod is taken from a delegate to this action. Its name is then passed to
            // TryDoActionWithoutRedirect and its MethodInfo to OnExceptionAction.
            CurrentMethod = ((Func<long, bool, ActionResult>)UpdateCurrencyRatesSingle).Method;

            // The first callback runs the work. The second runs when availability is denied and
            // builds the result through OnExceptionAction.
            TryDoActionWithoutRedirect(CurrentMethod.Name, entityWithExtenders,
            entity =>
            {
                result = DoActionWithExceptionsHandling(() =>
                    {
                        // The two null arguments are passed straight through, along with
                        // updateFees. The method itself returns null so the redirect fallback
                        // applies.
                        IocContainer.Get<IDITransactionBaseRepository<TTrn>>().UpdateCurrencyRates(entity.Entity, null, null, updateFees);
                        return null;
                    }, id, true);
            },
            denyedAvailability =>
            {
                result = OnExceptionAction(id, CurrentMethod, denyedAvailability, redirectUrl);
            });

            return result
                ?? RedirectTo(redirectUrl, additionalRedirectUrlCheck: () => redirectUrl.Contains(id.ToString(Cult.Inv())));
        }

        /// <summary>
        /// Обновление интересовых ставок
        /// </summary>
        [DisplayEntityName("UpdateInterestRates", typeof(SR))]
        public virtual ActionResult UpdateInterestRatesSingle(long id, bool updateFees)
        {
            ActionResult result = null;

            var redirectUrl = GetRedirect();
            var entityWithExtenders = ControllerHelper.GetDBEntityWithExtenders(id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
            if (entityWithExtenders == null)
                return DoActionWithExceptionsHandling(() => { throw new HttpException(404, MiroLin.BL.SR.EntityNotFound); }, id, false) ??
                    RedirectTo(redirectUrl, additionalRedirectUrlCheck: () => redirectUrl.Contains(id.ToString(Cult.Inv())));

            // This follows the same load, 404, availability and redirect sequence as
            // UpdateCurrencyRatesSingle. Only the repository call differs, and it passes an extra
            // false argument.
            CurrentMethod = ((Func<long, bool, ActionResult>)UpdateInterestRatesSingle).Method;

            TryDoActionWithoutRedirect(CurrentMethod.Name, entityWithExtenders,
            entity =>
            {
                result = DoActionWithExceptionsHandling(() =>
                    {
                        IocContainer.Get<IDITransactionBaseRepository<TTrn>>().UpdateInterestRates(entity.Entity, null, null, updateFees, false);
                        return null;
                    }, id, true);
            },
            denyedAvailability =>
            {
                result = OnExceptionAction(id, CurrentMethod, denyedAvailability, redirectUrl);
            });

            return result ??
                RedirectTo(redirectUrl, additionalRedirectUrlCheck: () => redirectUrl.Contains(id.ToString(Cult.Inv())));
        }

        /// <summary>
        /// The title is stored before the edit scripts are initialised. Overrides that keep this
        /// behaviour should call the base method.
        /// </summary>
        protected virtual void InitializeRenegotiation(string title)
        {
            ViewData["Title"] = title;
            InitializeScriptsForEdit();
        }

        /// <summary>
        /// Each derived controller supplies this step for its own view model.
        /// </summary>
        protected abstract EntityWithExtenders<TTrnVM, long> SetRegDateForPrevTrn(EntityWithExtenders<TTrnVM, long> entity);


        /// <summary>
        /// Проведение денежных потоков
        /// </summary>
        [DisplayEntityName("PostCashFlows", typeof(SR))]
        public virtual ActionResult PostCashFlowsSingle(long id, DateTime maturityFrom, DateTime maturityTo)
        {
            ActionResult result = null;

            var redirectUrl = GetRedirect();
            var entityWithExtenders = ControllerHelper.GetDBEntityWithExtenders(id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
            if (entityWithExtenders == null)
                return DoActionWithExceptionsHandling(() => { throw new HttpException(404, MiroLin.BL.SR.EntityNotFound); }, id, false) ??
                    RedirectTo(redirectUrl, additionalRedirectUrlCheck: () => redirectUrl.Contains(id.ToString(Cult.Inv())));

            CurrentMethod = ((Func<long, DateTime, DateTime, ActionResult>)PostCashFlowsSingle).Method;

            TryDoActionWithoutRedirect(CurrentMethod.Name, entityWithExtenders,
            entity =>
            {
                result = DoActionWithExceptionsHandling(() =>
                    {
                        // Posting goes through the business-layer interface rather than the
                        // repository used by the rate actions, and is wrapped in
                        // ControllerHelper.DoInTransaction. Only cash flows maturing between
                        // maturityFrom and maturityTo are requested.
                        ControllerHelper.DoInTransaction(() => IocContainer.Get<IDITransactionBaseBL<TTrn, TSchedule>>().PostCashFlowsForPeriod(entity.Entity, maturityFrom, maturityTo));
                        return null;
                    }, id, false);
            },
            denyedAvailability =>
            {
                result = OnExceptionAction(id, CurrentMethod, denyedAvailability, redirectUrl);
            });

            return result ??
                RedirectTo(redirectUrl, additionalRedirectUrlCheck: () => redirectUrl.Contains(id.ToString(Cult.Inv())));
        }

        /// <summary>
        /// Проведение денежных потоков
        /// </summary>
        [GridAction]
        [DisplayEntityName("PostCashFlows", typeof(SR))]
        public virtual ActionResult PostCashFlowsFromGrid(long id, DateTime maturityFrom, DateTime maturityTo)
        {
            // CurrentMethod is set before the entity is loaded, unlike the single-entity actions.
            CurrentMethod = ((Func<long, DateTime, DateTime, ActionResult>)PostCashFlowsFromGrid).Method;
            // A RedirectUrl request parameter takes precedence over GetRedirect.
            var redirectUrl = Request.Params["RedirectUrl"] ?? GetRedirect();
            var entityWithExtenders = ControllerHelper.GetDBEntityWithExtenders(id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
            if (entityWithExtenders == null)
                return DoActionWithExceptionsHandling(() => { throw new HttpException(404, MiroLin.BL.SR.EntityNotFound); }, id, false) ??
                    RedirectTo(redirectUrl, additionalRedirectUrlCheck: () => redirectUrl.Contains(id.ToString(Cult.Inv())));

            // Posting bypasses TryDoActionWithoutRedirect, so no availability callback runs. A
            // successful post redirects straight away.
            try
            {
                ControllerHelper.DoInTransaction(() => IocContainer.Get<IDITransactionBaseBL<TTrn, TSchedule>>().PostCashFlowsForPeriod(entityWithExtenders.Entity, maturityFrom, maturityTo));
                return RedirectTo(redirectUrl);
            }
            catch (Exception e)
            {
                // Any exception becomes a one-entry map from the id to the exception message. That
                // map is shown through GetWarningsForLedger with an empty third argument.
                var notUpdatedEntities = new Dictionary<long, string> { { id, e.Message } };

                return GetWarningsForLedger(notUpdatedEntities, redirectUrl, "");
            }
        }
    }
}
