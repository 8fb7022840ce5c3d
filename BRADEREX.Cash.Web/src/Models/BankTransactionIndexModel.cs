using System;
using System.Collections.Generic;
using System.ComponentModel;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using BRADEREX.Cash.BL.Data;
namespace BRADEREX.Cash.Web.Models
{
    /// <summary>Represents the MVC model for a read-only projection for the BankTransaction entity.</summary>
    public abstract class BankTransactionIndexModelBase<TBankTransaction> : ALRIMEX.Web.Main.Models.ReadOnlyModel.BaseReadOnlyModel<TBankTransaction, long> where TBankTransaction : BRADEREX.Cash.BL.Data.BankTransaction
    {       
        ///<summary>Initializes a new instance of the BankTransactionIndexModel class.</summary>
        /// <param name="entityPathSuffix" type="string">The entity path for the entity sub entities.</param>
        /// <param name="contextDependentFilters" type="IReadOnlyCollection{MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameter}">The filters on the base entity of the current entity.</param>
        protected BankTransactionIndexModelBase(string entityPathSuffix, IReadOnlyCollection<MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) { }

        /// <summary>
        /// The calculated-field config built here is what FillPredefinedSettingsView later reads
        /// back as CalcFieldsConfig, so its type must stay BankTransactionCalcFieldsConfig of the
        /// same TBankTransaction.
        /// </summary>
        protected override MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<BRADEREX.Cash.BL.Data.BankTransactionCalcFieldsConfig<TBankTransaction>, BRADEREX.Cash.BL.Data.FlowCodesFieldData>();
        }
        /// <summary>Fills predefined index settings to be displayed in UI.</summary>
        /// <param name="parametersView">Predefined index settings.</param>
        protected override void FillPredefinedSettingsView(MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters parametersView)
        {
            // A null settings object is rejected up front so no column is added to a missing
            // target.
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");
            // The "as" cast gives null if CalcFieldsConfig is any other type; the two calculated
            // columns below would then receive a null config.
            var calcFieldsConfigLocal = this.CalcFieldsConfig as BankTransactionCalcFieldsConfig<TBankTransaction>;
            // Columns are added in the order they appear in the default grid, so moving a line
            // here reorders the list.
            parametersView.AddColumn<BRADEREX.Cash.BL.Data.BankTransaction, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<BRADEREX.Cash.BL.Data.BankTransaction, long>(entity => entity.BTC.Code);
            parametersView.AddColumn<BRADEREX.Cash.BL.Data.BankTransaction, long>(entity => entity.BTCLocal);
            // Amounts come from calculated fields rather than entity properties, so they are shown
            // already formatted.
            parametersView.AddCalcColumn(calcFieldsConfigLocal, f => f.CntrvAmountFormatted);
            parametersView.AddColumn<BRADEREX.Cash.BL.Data.BankTransaction, long>(entity => entity.ValueDate);
            parametersView.AddCalcColumn(calcFieldsConfigLocal, f => f.TrnAmountFormatted);
            parametersView.AddColumn<BRADEREX.Cash.BL.Data.BankTransaction, long>(entity => entity.TrnDate);
            parametersView.AddColumn<BRADEREX.Cash.BL.Data.BankTransaction, long>(entity => entity.ChequeNB);
            parametersView.AddColumn<BRADEREX.Cash.BL.Data.BankTransaction, long>(entity => entity.Description);
            // One column aggregates the result types of all reconciliation links in Results into a
            // single cell, captioned with the localized RcnResultType text.
            parametersView.AddColumnDetailAggregate<BRADEREX.Cash.BL.Data.BankTransaction, long, BRADEREX.Cash.BL.Data.RcnBnkFlow2Bnk, long>(entity => entity.Results, detail => detail.Result.ResTp, SR.RcnResultType, MiroLin.BL.AggregateFunction.Max);
            parametersView.AddColumn<BRADEREX.Cash.BL.Data.BankTransaction, long>(entity => entity.RecState);
            // Counts comment identifiers per transaction, for example a transaction with three
            // comments shows 3; no caption is passed.
            parametersView.AddColumn<BRADEREX.Cash.BL.Data.BankTransactionComment, long>(entity => entity.Id, null, MiroLin.BL.AggregateFunction.Count);
        }

        /// <summary>Fills predefined quick filter settings to be displayed in UI.</summary>
        /// <param name="parametersFilter">Predefined quick filter settings.</param>
        protected override void FillPredefinedQuickFilter(MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters parametersFilter)
        {
            // A null filter collection is rejected before any filter is added.
            if (parametersFilter == null)
                throw new ArgumentNullException("parametersFilter");
            // The quick filter starts empty with Contains on the account code, so by default it
            // matches every row until the user types; the false flag is passed as shown.
            parametersFilter.AddFilter<BRADEREX.Cash.BL.Data.BankTransaction, long>(entity => entity.Account.Master.Code, MiroLin.BL.FilterOperator.Contains, "");
        }
    }

    /// <summary>
    /// The display name is resolved from the "BankTransaction" key in the SR resources.
    /// </summary>
    [DisplayEntityNameAttribute("BankTransaction", typeof(BRADEREX.Cash.BL.SR))]
    /// <summary>Represents the MVC model for a read-only projection for the BankTransaction entity.</summary>
    public class BankTransactionIndexModel : BankTransactionIndexModelBase<BankTransactionVM>
    {       
        ///<summary>Initializes a new instance of the BankTransactionIndexModel class.</summary>
        /// <param name="entityPathSuffix" type="string">The entity path for the entity sub entities.</param>
        /// <param name="contextDependentFilters" type="IReadOnlyCollection{MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameter}">The filters on the base entity of the current entity.</param>
        public BankTransactionIndexModel(string entityPathSuffix, IReadOnlyCollection<MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) { }
    }
}
