/*
 * Supplies the predefined grid settings for read-only lists of Account2Rec entities keyed by long.
 * These are the main view's columns and sort keys, a smaller lookup view, the quick-filter fields,
 * and a property grid that reuses the main view. Every column, sort and filter reaches its data
 * through the entity's Master account. Calculated fields come from Account2RecCalcFieldConfig
 * paired with Account2RecCalcFieldData. That data class holds balance maps keyed by long, an
 * account-to-flag map and a currency rate table.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using BRADEREX.Reconciliation.BL.Data;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{
  public class Account2RecIndexModel : BaseReadOnlyModel<Account2Rec, long>
  {
    public Account2RecIndexModel ( string entityPathSuffix , IReadOnlyCollection<EntityFilterParameter> contextDependentFilters )
      : base ( entityPathSuffix , contextDependentFilters ) { }

    protected override ICalcFieldsConfig GetCalcFieldsConfigFactory ()
    {
      return this.GetCalcFieldsConfig<Account2RecCalcFieldConfig , Account2RecCalcFieldData> ();
    }

    protected override void FillPredefinedSettingsView ( EntityViewParameters parametersView )
    {
      // Each Fill method throws ArgumentNullException on a null argument before adding anything.
      if ( parametersView == null )
        throw new ArgumentNullException ( nameof ( parametersView ) );

      parametersView.AddColumn<Account2Rec , long> ( entity => entity.Master.Code );
      parametersView.AddColumn<Account2Rec , long> ( entity => entity.Master.Branch.Code );
      parametersView.AddColumn<Account2Rec , long> ( entity => entity.Master.Branch.Bank.Country.Description );
      parametersView.AddColumn<Account2Rec , long> ( entity => entity.Master.AccOwner.Code );

      // Sort keys are added with country description first, then master code.
      parametersView.AddSorting<Account2Rec , long> ( entity => entity.Master.Branch.Bank.Country.Description );
      parametersView.AddSorting<Account2Rec , long> ( entity => entity.Master.Code );
    }

    protected override void FillPredefinedSettingsViewLookup ( EntityViewParameters parametersView )
    {
      if ( parametersView == null )
        throw new ArgumentNullException ( nameof ( parametersView ) );

      // The lookup view drops the country column, adds the currency id, and sorts by master code
      // alone.
      parametersView.AddColumn<Account2Rec , long> ( entity => entity.Master.Code );
      parametersView.AddColumn<Account2Rec , long> ( entity => entity.Master.Branch.Code );
      parametersView.AddColumn<Account2Rec , long> ( entity => entity.Master.AccOwner.Code );
      parametersView.AddColumn<Account2Rec , long> ( entity => entity.Master.Currency.Id );
      parametersView.AddSorting<Account2Rec , long> ( entity => entity.Master.Code );
    }

    protected override void FillPredefinedQuickFilter ( EntityFilterParameters parametersFilter )
    {
      if ( parametersFilter == null )
        throw new ArgumentNullException ( nameof ( parametersFilter ) );

      parametersFilter.AddFilter<Account2Rec , long> ( entity => entity.Master.Code );
      // Only the description filter states an operator (Contains); the other filters use
      // AddFilter's default.
      parametersFilter.AddFilter<Account2Rec , long> ( entity => entity.Master.Description , MiroLin.BL.FilterOperator.Contains );
      parametersFilter.AddFilter<Account2Rec , long> ( entity => entity.Master.Currency.Id );
      parametersFilter.AddFilter<Account2Rec , long> ( entity => entity.Master.AccOwner.Code );
      parametersFilter.AddFilter<Account2Rec , long> ( entity => entity.Master.Branch.Code );
      parametersFilter.AddFilter<Account2Rec , long> ( entity => entity.Master.Branch.Bank.Code );
      parametersFilter.AddFilter<Account2Rec , long> ( entity => entity.Master.Active );
    }

    /// <summary>
    /// The property grid reuses the main view setup, so any change to FillPredefinedSettingsView
    /// also changes the property grid.
    /// </summary>
    protected override void FillPredefinedSettingsViewPropertyGrid ( EntityViewParameters parametersView ) { this.FillPredefinedSettingsView ( parametersView ); }
  }

  /// <summary>
  /// Holds the data that calculated fields read: three balance maps keyed by long, a map of
  /// booleans keyed by long, and a rate table keyed by string.
  /// </summary>
  public class Account2RecCalcFieldData : ICalcFieldDataWithRates
  {
    public int Flag { get; set; }
    public IReadOnlyDictionary<long , BalanceResult> BalancesForDateOrLast { get; set; }
    public IReadOnlyDictionary<long , BalanceResult> GlBalancesForDateOrLast { get; set; }
    public IReadOnlyDictionary<long , TheoreticalBalanceResult> TheorBalancesForDateOrLast { get; set; }
    public IDictionary<long , bool> Account2OppositeDirectionMap { get; set; }
    /// <summary>
    /// Rates has no setter and is created empty in the constructor. It is therefore never null, and
    /// callers fill this one instance rather than replace it.
    /// </summary>
    public Dictionary<string , CurrencyRate> Rates { get; }

    public Account2RecCalcFieldData ()
    {
      this.Rates = new Dictionary<string , CurrencyRate> ();
    }
  }
}
