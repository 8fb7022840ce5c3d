/*
 * Defines four calculated grid columns that summarise a financial line's scope as text:
 * transaction type, company, counterparty and account. Each column reads the line's Id. All four
 * share one pre-fill action, which loads the lines for the Ids being shown and projects them into
 * FinLineAggregateTemplateModel rows stored on the shared FinancialLineFieldData. The value
 * functions then look up the row for each Id, so the pre-fill must have run before any value is
 * read.
 */
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tools;
using RALRENEX.BL.Setup;

namespace RALRENEX.Web.Models.CreditLines
{
   /// <summary>
   /// FinancialLine fields configuration 
   /// </summary>
   public class FinancialLineFieldsConfig : BaseCalcFieldsConfig<BaseFinancialLine, long, FinancialLineFieldData>
   {
      #region Data loading

      /// <summary>DataFillTypes</summary>
      [System.Flags]
      protected enum DataFillTypes
      {
         /// <summary>Financial Line Data</summary>
         FinLineData = 1
      }

      #endregion Data loading


      private IEnumerable<IEntityViewColumnConfig> _allConfigs;

      /// <summary>TrnType</summary>
      public IEntityViewColumnConfig TrnType { get; private set; }

      /// <summary>Company</summary>
      public IEntityViewColumnConfig Company { get; private set; }

      /// <summary>Counterparty</summary>
      public IEntityViewColumnConfig Counterparty { get; private set; }

      /// <summary>Account</summary>
      public IEntityViewColumnConfig Account { get; private set; }

      public override IEnumerable<IEntityViewColumnConfig> AllConfigs
      {
         // Built on first read from the four column properties, which the constructor has already
         // set, and kept in this order afterwards.
         get { return _allConfigs ??= new List<IEntityViewColumnConfig> { TrnType, Company, Counterparty, Account }; }
      }

      /// <summary>Constructor</summary>
      public FinancialLineFieldsConfig()
      {
         InitFields();
      }

      private void InitFields()
      {
         // p[0] is the Id from the single sub-property, cast back to long; First throws if the
         // pre-filled rows hold no match for that Id.
         TrnType = CalculatedColumnConfig<BaseFinancialLine, long, FinancialLineFieldData>.Create(
                 new[] { new SubPropertyConfig<BaseFinancialLine>(entity => entity.Id) },
                 (p, data) => data.FinLineSetupById.First(x => x.FinancialLineId == (long)p[0]).TrnType,
                 "TrnType",
                 RALRENEX.BL.SR.TransactionType,
                 typeof(string))
             .SetPreFillAction(LoadFinancialLineData);

         Company = CalculatedColumnConfig<BaseFinancialLine, long, FinancialLineFieldData>.Create(
                 new[] { new SubPropertyConfig<BaseFinancialLine>(entity => entity.Id) },
                 (p, data) => data.FinLineSetupById.First(x => x.FinancialLineId == (long)p[0]).Company,
                 "Company",
                 RALRENEX.BL.SR.Company,
                 typeof(string))
             .SetPreFillAction(LoadFinancialLineData);

         Counterparty = CalculatedColumnConfig<BaseFinancialLine, long, FinancialLineFieldData>.Create(
                 new[] { new SubPropertyConfig<BaseFinancialLine>(entity => entity.Id) },
                 (p, data) => data.FinLineSetupById.First(x => x.FinancialLineId == (long)p[0]).Counterparty,
                 "Counterparty",
                 RALRENEX.BL.SR.Counterparty,
                 typeof(string))
             .SetPreFillAction(LoadFinancialLineData);

         Account = CalculatedColumnConfig<BaseFinancialLine, long, FinancialLineFieldData>.Create(
                 new[] { new SubPropertyConfig<BaseFinancialLine>(entity => entity.Id) },
                 (p, data) => data.FinLineSetupById.First(x => x.FinancialLineId == (long)p[0]).Account,
                 "Account",
                 RALRENEX.BL.SR.Account,
                 typeof(string))
             .SetPreFillAction(LoadFinancialLineData);

      }

      /// <summary>
      /// Load dependant FinancialLine Data
      /// </summary>
      /// <param name="data">Data source</param>
      /// <param name="fieldValues">FinancialLineField values</param>
      /// <param name="entityParams">Entity params</param>
      protected void LoadFinancialLineData(FinancialLineFieldData data, IReadOnlyCollection<object[]> fieldValues,
          IDictionary<string, string> entityParams)
      {
         // Every column registers this action, so the loading body is passed to ExecOncePerFlag
         // under the FinLineData value rather than run directly.
         ExecOncePerFlag((int)DataFillTypes.FinLineData, data, () =>
         {
            var ids = fieldValues.Select(f => (long)f[0]).AsReadOnlyCollection();
            // Loads all requested lines in one GetByIds call, through the repository taken from
            // the container.
            var list = IocContainer.Get<IRepository<BaseFinancialLine, long>>().GetByIds(ids);
            // Select is deferred, so the projection runs again each time a column's First
            // enumerates it. Each text is All when the line's all-flag is set, the single item's
            // code when there is exactly one item, and Multiple otherwise; for example, two
            // companies with AllCompanies false give Multiple. Zero items also give Multiple,
            // except for accounts, which give an empty string.
            data.FinLineSetupById = list.Select(x => new FinLineAggregateTemplateModel()
            {
               FinancialLineId = x.Id,
               TrnType = x.AllTrnTypes ? SR.All : x.TrnTypes.Count == 1 ? x.TrnTypes.First().Code : SR.Multiple,
               Company = x.AllCompanies ? SR.All : x.Companies.Count == 1 ? x.Companies.First().Master.Code : SR.Multiple,
               Counterparty = x.AllCounterparties ? SR.All : x.CounterpartyBranches.Count == 1 ? x.CounterpartyBranches.First().Master.Code : SR.Multiple,
               Account = x.AllAccounts ? SR.All : (x.Accounts.Count == 0) ? string.Empty : x.Accounts.Count == 1 ? x.Accounts.First().Master.Code : SR.Multiple
            });
         });
      }
   }
}
