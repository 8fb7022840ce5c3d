/*
 * Prepares the ES information panel model from the grid filter: after base initialisation it sets
 * the view name and UTC dates, then decides IsOppositeDirection, starting from the global
 * RecDirectionSetting and overriding it from the filtered account or company. An account filter
 * item takes precedence, and the company item is consulted only when no account item exists.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Tech.BL.Settings;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using BRADEREX.Reconciliation.Web.Helpers;
using BRADEREX.Reconciliation.BL.Helpers;

namespace BRADEREX.Reconciliation.Web.Models.ManualReconciliation
{
    public class EsInfoModel : BaseRecRcnInfoModel<ESBnkGlStatement>
    {
        public override void Init(ControllerContext context, GridFilterModel filterModel)
        {
            base.Init(context, filterModel);
            RenderViewName = "_EsInfoPanel";
            ReconciliationDate = DateTimeHelper.UtcNow;
            TransactionDate = DateTimeHelper.UtcNow;

            var sharedHelper = IocContainer.Get<IReconciliationSharedStatementHelper<ESBnkGlStatement, long>>();

            var accountExtIdItem = sharedHelper.GetAccountExtIdFilterItem(filterModel);
            var companyExtIdItem = sharedHelper.GetCompanyExtIdFilterItem(filterModel);

            // Global default, kept whenever neither branch below finds a usable account or
            // company.
            IsOppositeDirection = IocContainer.Get<RecDirectionSetting>().Value == RecDirectionOptions.OppositDirection;

            if (accountExtIdItem == null)
            {
                long companyId;
                if (companyExtIdItem != null &&
                    IsOneItemFilter(companyExtIdItem, out companyId))
                {
                    // Reached only when there is no account filter item and IsOneItemFilter
                    // accepts the company item, giving its id.
                    IsOppositeDirection = RcnInfoHelper.IsOppositeDirectionByCompanyId((int)companyId);
                }
            }
            else
            {
                long accountId;
                if (IsOneItemFilter(accountExtIdItem, out accountId))
                {
                    // If the repository returns null, the global default stays in place.
                    Account2Rec account = IocContainer.Get<IRepository<Account2Rec, long>>().Get(accountId, EagerLoadingMode.FirstLevelRelations);

                    if (account != null)
                    {
                        IsOppositeDirection = RcnInfoHelper.IsOppositeDirectionByAccount(account);
                    }
                }
            }

            // Keeps any existing Discrepancy list, otherwise supplies an empty one so it is never
            // null after Init.
            Discrepancy = Discrepancy ?? new List<DiscrepancyInfo>();
        }
    }
}
