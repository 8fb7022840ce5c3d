/*
 * Configures a read-only grid view of Account2Cash records, where every column, sort and filter
 * reaches data through the record's Master account. A predefined filter narrows the list to
 * records whose master account is marked interco. The index model supplies default columns and
 * sorting for the main grid, the lookup and the property grid, plus a set of empty quick-filter
 * slots. A view-parameters model adds currency and balance date as named string parameters, and
 * the mapper leaves those two members alone when mapping from EntityViewParameters. The calc-field
 * data class holds four balance sets and a rates dictionary for the calculated fields.
 */
using AutoMapper;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using FastEnumUtility;
using Kendo.Mvc.UI;
using NHibernate.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web.GridConfiguration;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;

namespace BRADEREX.Cash.Web.Models.Setup
{
    [FilterApplicability(Id = "2")]
    public class FilterAccount2CashNullBranch : BasePredefinedFilter<Account2Cash,EntityFilterParameters>
    {
        public FilterAccount2CashNullBranch(string entityPathSuffix) : base(entityPathSuffix, null, false) { }
        /// <summary>
        /// A null argument throws before any field is set; otherwise the filter gets a localized
        /// code, layout id 2 and one condition.
        /// </summary>
        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));
            parametersFilter.Code = SR.IntercoAccounts;
            parametersFilter.LayoutId = 2;
            
            // The only condition added is Master.IsInterco equal to true, and nothing here tests
            // the branch. The value is passed as the invariant string form of true.
            parametersFilter.AddFilter<Account2Cash, long>(e=>e.Master.IsInterco, FilterOperator.Equal, true.ToStringInvariant());
            
        }    
    }
    public class Account2CashEntityViewParametersVM : ExtendedEntityViewParametersBaseVM<Account2CashEntityViewParametersVM> 
    {
        public Currency Currency { get; set; }
        public string BalanceDate { get; set; }
        public Account2CashEntityViewParametersVM() : base()
        {
            // Each entry pairs a code with a getter and a setter, so these parameters can be read
            // and written by name as strings. Reading Currency gives "" when it is null. Writing a
            // value such as "X" creates a new Currency that carries only Id "X", so its other
            // fields keep their defaults.
            _params = new ExtederPropertyGetterSetter<Account2CashEntityViewParametersVM>[] {
                new ExtederPropertyGetterSetter<Account2CashEntityViewParametersVM>()
            {
                Code = nameof(Currency),
                GetVmProp = (vm) => vm.Currency?.Id ?? "",
                SetVmProp = (vm, val) => vm.Currency = new Currency {Id = val },
                LocalizedName = MiroLin.BL.SR.LedgerCurrency
            },
            new ExtederPropertyGetterSetter<Account2CashEntityViewParametersVM>()
            {
                Code = nameof(BalanceDate),
                GetVmProp = (vm) => vm.BalanceDate,
                SetVmProp = (vm, val) => vm.BalanceDate = val,
                LocalizedName = SR.BalanceDate
            }
            };
        }
    }
    
    public class Acc2CashViewParametersMapper : BaseViewModelProfile<EntityViewParameters,Account2CashEntityViewParametersVM>
    {
        
        public Acc2CashViewParametersMapper()
        {
            // Mapping from the entity skips Currency and BalanceDate. They keep the values set
            // through the parameter entries, or null on a freshly constructed model.
            MapEntitytoVM.ForMember(t => t.Currency, config => config.Ignore());
            MapEntitytoVM.ForMember(t => t.BalanceDate, config => config.Ignore());
        }
    }

    public class Account2CashIndexModel : BaseReadOnlyModel<Account2Cash,long>
    {
        public Account2CashIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) { }
        /// <summary>
        /// The calc-field configuration is built from the config type paired with
        /// Account2CashCalcFieldData, the data object defined below.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory() => GetCalcFieldsConfig<Account2CashCalcFieldConfig, Account2CashCalcFieldData>();
        
        /// <summary>
        /// The main grid shows master code, branch code, country description and owner code. Two
        /// sort entries are added in this order: country description, then master code, both
        /// ascending.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<Account2Cash, long>(entity => entity.Master.Code);
            // This overload first navigates to Master as an Account, then applies the second path
            // on that Account.
            parametersView.AddColumn<Account2Cash, long, Account, long>(bE => bE.Master, dE => dE.Branch.Code);
            parametersView.AddColumn<Account2Cash, long, Account, long>(bE => bE.Master, dE => dE.Branch.Bank.Country.Description);
            parametersView.AddColumn<Account2Cash, long>(entity => entity.Master.AccOwner.Code);
            parametersView.AddSorting<Account2Cash, long, Account,long>(e => e.Master, d => d.Branch.Bank.Country.Description, OrderDirection.Asc);
            parametersView.AddSorting<Account2Cash,long>(entity => entity.Master.Code,OrderDirection.Asc); 
        }
        /// <summary>
        /// The lookup lists owner code before branch code, adds the currency id column, and sorts
        /// only by master code.
        /// </summary>
        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<Account2Cash, long>(entity => entity.Master.Code);
            parametersView.AddColumn<Account2Cash, long>(entity => entity.Master.AccOwner.Code);
            parametersView.AddColumn<Account2Cash, long, Account, long>(bE => bE.Master, dE => dE.Branch.Code);
            parametersView.AddColumn<Account2Cash, long>(entity => entity.Master.Currency.Id);
            parametersView.AddSorting<Account2Cash, long>(entity => entity.Master.Code, OrderDirection.Asc);
        }
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));

            // Every quick filter starts with an empty value. Code, currency, owner, branch and
            // bank use Equal, while description uses Like.
            parametersFilter.AddFilter<Account2Cash, long>(entity => entity.Master.Code, FilterOperator.Equal, "");

            parametersFilter.AddFilter<Account2Cash, long>(entity => entity.Master.Description, FilterOperator.Like, "");
            parametersFilter.AddFilter<Account2Cash, long>(entity => entity.Master.Currency.Id, FilterOperator.Equal, "");
            parametersFilter.AddFilter<Account2Cash, long>(entity => entity.Master.AccOwner.Code, FilterOperator.Equal, "");

            parametersFilter.AddFilter<Account2Cash, long, Account, long>(e=>e.Master, d=>d.Branch.Code, FilterOperator.Equal, "");
            parametersFilter.AddFilter<Account2Cash, long, Account, long>(e => e.Master, d => d.Branch.Bank.Code, FilterOperator.Equal, "");
         }
        /// <summary>
        /// This method repeats FillPredefinedSettingsView exactly, column for column and sort for
        /// sort, so a change to one must also be made in the other if they are to stay alike.
        /// </summary>
        protected override void FillPredefinedSettingsViewPropertyGrid(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<Account2Cash, long>(entity => entity.Master.Code);
            parametersView.AddColumn<Account2Cash, long, Account, long>(bE => bE.Master, dE => dE.Branch.Code);
            parametersView.AddColumn<Account2Cash, long, Account, long>(bE => bE.Master, dE => dE.Branch.Bank.Country.Description);
            parametersView.AddColumn<Account2Cash, long>(entity => entity.Master.AccOwner.Code);
            parametersView.AddSorting<Account2Cash, long, Account, long>(e => e.Master, d => d.Branch.Bank.Country.Description, OrderDirection.Asc);
            parametersView.AddSorting<Account2Cash, long>(entity => entity.Master.Code, OrderDirection.Asc);
        }
    }
    
    public class Account2CashCalcFieldData : ICalcFieldDataWithRates
    {
        public int Flag { get; set; }
        /// <summary>
        /// The four balance sets split bank from cash and transaction date from value date. They
        /// are null until a caller assigns them.
        /// </summary>
        public IEnumerable<BalanceResult> BankBalancesByTrnDate { get; set; }
        public IEnumerable<BalanceResult> BankBalancesByValueDate { get; set; }
        public IEnumerable<BalanceResult> CashBalancesByTrnDate { get; set; }
        public IEnumerable<BalanceResult> CashBalancesByValueDate { get; set; }
        /// <summary>
        /// Rates has no setter and is created in the constructor, so it is never null after
        /// construction. Callers fill it by adding entries to the same dictionary.
        /// </summary>
        public Dictionary<string, CurrencyRate> Rates { get; }
        public Account2CashCalcFieldData()
        {
            Rates = new Dictionary<string, CurrencyRate>();
        }
    }
}
