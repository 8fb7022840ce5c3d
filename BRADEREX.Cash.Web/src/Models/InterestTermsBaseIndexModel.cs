/*
 * Read-only list model of interest terms whose rate steps are of type TStp, generic over the term
 * type T with long keys. The constructor passes the path suffix and the context-dependent filters
 * straight to the base model. FillPredefinedSettingsView fills a view supplied by the caller with
 * a fixed set of term columns.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// Read-only list of credit or debit interest terms (the terms whose steps are TStp); the
    /// columns added below form the predefined view.
    /// </summary>
    public class InterestTermsBaseIndexModel<T, TStp> : BaseReadOnlyModel<T, long>
        where T : InterestTermBase<T, long, TStp>
        where TStp : InterestRateStep<int, T>
    {
        public InterestTermsBaseIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view throws ArgumentNullException instead of being filled, since every
            // AddColumn call below dereferences it.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Related entities are shown by their codes, such as the flow code and the account's
            // master code, rather than by their ids.
            parametersView.AddColumn<T, long>(entity => entity.FlowCode.Code);
            parametersView.AddColumn<T, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<T, long>(entity => entity.BankBranch.Code);
            parametersView.AddColumn<T, long>(entity => entity.Bank.Code);
            parametersView.AddColumn<T, long>(entity => entity.Company.Code);
            parametersView.AddColumn<T, long>(entity => entity.StartDate);
            parametersView.AddColumn<T, long>(entity => entity.DateEnd);
            // Currency is the one related entity shown by its Id instead of a Code.
            parametersView.AddColumn<T, long>(entity => entity.Currency.Id);
            parametersView.AddColumn<T, long>(entity => entity.CalculationType);
            parametersView.AddColumn<T, long>(entity => entity.CalculationBasis);
        }
    }
}
