/*
 * A view model for the filter of the reconciliation result statistics portlet, which maps between
 * the RcnResultStatsFilter entity and flat string properties holding comma-separated ids and enum
 * member names. FillFilterEntity turns the strings into entity proxies and an enum value, and
 * SetRegularValues does the reverse. GetFilterItemsForFill describes the form fields and their row
 * groups. GetDependencies tells the base class how the account selection relates to the company,
 * branch and bank selections. The dependency map is held in one static field shared by all
 * instances.
 */
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using ALRIMEX.Web.Main.Models.RecPortlets.RecResultStats;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using FastEnumUtility;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet
{
  public class RcnResultStatsFilterModel : RcnResultStatsFilterModelBase<RcnResultStatsFilter, Account2Rec, RcnRule, RcnPrm, RcnRuleElement, RcnProcess, RcnProcess2Rule, RcnStatsDateFilterType, RcnResultStatsRights>
  {
    /// <summary>
    /// Built on the first GetDependencies call and reused afterwards. It is keyed by the dependent
    /// field name, and each tuple holds the name of the controlling field, the Account2Rec property
    /// path it is compared against, and the operator.
    /// </summary>
    private static Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> _dependencies;

    #region Properties

    /// <summary>
    /// Each id property holds a comma-separated list such as "3,7". FillFilterEntity splits it and
    /// SetRegularValues rebuilds it.
    /// </summary>
    public string CompanyIds { get; set; }
    public string BankIds { get; set; }
    public string BranchIds { get; set; }
    public string BTCIds { get; set; }

    /// <summary>
    /// Holds a RcnStatsDimention member name. FillFilterEntity parses it with no fallback, so it
    /// must be set before the filter entity is filled.
    /// </summary>
    public string StatsForEntity { get; set; }

    #endregion Properties

    #region Constructors

    public RcnResultStatsFilterModel()
    { }

    public RcnResultStatsFilterModel(RcnResultStatsFilter filter)
    {
      // The null check runs before InitByFilterEntity so the base initialization never gets a null
      // filter.
      if (filter == null) throw new ArgumentNullException(nameof(filter));

      InitByFilterEntity(filter);
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// AccountIds depends on three fields. For example, CompanyIds "3,7" is paired with
    /// Master.AccOwner.Id using In, and BranchIds and BankIds are paired with the branch and bank
    /// ids of the account master.
    /// </summary>
    protected override Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> GetDependencies()
    {
      return _dependencies ?? (_dependencies = new Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>>
        {
          { "AccountIds", new List<Tuple<string, PropertyPathInfo, FilterOperator>>
                          {
                            new Tuple<string, PropertyPathInfo, FilterOperator>("CompanyIds", new PropertyPathInfo((Expression<Func<Account2Rec, int>>)(e => e.Master.AccOwner.Id)), FilterOperator.In),
                            new Tuple<string, PropertyPathInfo, FilterOperator>("BranchIds", new PropertyPathInfo((Expression<Func<Account2Rec, int>>)(e => e.Master.Branch.Id)), FilterOperator.In),
                            new Tuple<string, PropertyPathInfo, FilterOperator >("BankIds", new PropertyPathInfo((Expression<Func<Account2Rec, int>>)(e => e.Master.Branch.Bank.Id)), FilterOperator.In),
                          }
          }
        });
    }

    protected override RcnResultStatsFilter FillFilterEntity(RcnResultStatsFilter dest = null)
    {
      
      // The base fills the common parts first, and this method then adds the collections specific
      // to this filter.
      var filter = base.FillFilterEntity(dest);

      // A null, empty or whitespace-only list adds nothing. Otherwise each comma-separated piece
      // becomes a proxy looked up by id, so "3,7" adds two companies.
      if (!string.IsNullOrWhiteSpace(CompanyIds))
        foreach (var id in CompanyIds.Trim().Split(','))
          filter.Companies.Add(GetEntityProxyById<Company2Rec, int>(id));

      if (!string.IsNullOrWhiteSpace(BankIds))
        foreach (var id in BankIds.Trim().Split(','))
          filter.Banks.Add(GetEntityProxyById<Bank, int>(id));

      if (!string.IsNullOrWhiteSpace(BranchIds))
        foreach (var id in BranchIds.Trim().Split(','))
          filter.Branches.Add(GetEntityProxyById<BankBranch, int>(id));

      // Statement type proxies use a short key, while the other lists use int.
      if (!string.IsNullOrWhiteSpace(BTCIds))
        foreach (var id in BTCIds.Trim().Split(','))
          filter.BTCs.Add(GetEntityProxyById<BnkStatementType, short>(id));

      // The parse fails if StatsForEntity is null or is not a member name.
      filter.DimentionForStats = FastEnum.Parse<RcnStatsDimention>(StatsForEntity);

      return filter;
    }

    protected override IEnumerable<ParamViewItem> GetFilterItemsForFill()
    {
      // The base items come first, and the fields below are appended after them.
      foreach (var item in base.GetFilterItemsForFill())
        yield return item;

      // Row group 1 holds the account, company, bank and branch selectors, and AccountIds is
      // narrowed by the other three through GetDependencies.
      yield return new ParamViewItem
      {
        Name = "AccountIds",
        PropertyPath = (string)new PropertyPathInfo(typeof(Account2Rec)),
        Text = MiroLin.BL.Localization.LocalizationHelper.GetEntityCaption(typeof(Account2Rec)),
        AllowMultipleValue = true,
        RowGroupNumber = 1,
      };

      yield return new ParamViewItem
      {
        Name = "CompanyIds",
        PropertyPath = (string)new PropertyPathInfo(typeof(Company2Rec)),
        Text = MiroLin.BL.Localization.LocalizationHelper.GetEntityCaption(typeof(Company2Rec)),
        AllowMultipleValue = true,
        RowGroupNumber = 1,
      };

      yield return new ParamViewItem
      {
        Name = "BankIds",
        PropertyPath = (string)new PropertyPathInfo(typeof(Bank)),
        Text = MiroLin.BL.Localization.LocalizationHelper.GetEntityCaption(typeof(Bank)),
        AllowMultipleValue = true,
        RowGroupNumber = 1,
      };

      yield return new ParamViewItem
      {
        Name = "BranchIds",
        PropertyPath = (string)new PropertyPathInfo(typeof(BankBranch)),
        Text = MiroLin.BL.Localization.LocalizationHelper.GetEntityCaption(typeof(BankBranch)),
        AllowMultipleValue = true,
        RowGroupNumber = 1,
      };

      // ReloadHard is set on statement types, date filter type and dimension, while the other
      // selectors in this method leave it unset.
      yield return new ParamViewItem
      {
        Name = "BTCIds",
        PropertyPath = (string)new PropertyPathInfo(typeof(BnkStatementType)),
        Text = MiroLin.BL.Localization.LocalizationHelper.GetEntityCaption(typeof(BnkStatementType)),
        AllowMultipleValue = true,
        ReloadHard = true,
        RowGroupNumber = 2
      };

      yield return new ParamViewItem() { Name = "ProcessIds", PropertyPath = (string)new PropertyPathInfo(typeof(RcnProcess)), Text = MiroLin.BL.Localization.LocalizationHelper.GetEntityCaption(typeof(RcnProcess)), AllowMultipleValue = true, RowGroupNumber = 2 };
      yield return new ParamViewItem() { Name = "RuleIds", PropertyPath = (string)new PropertyPathInfo(typeof(RcnRule)), Text = MiroLin.BL.Localization.LocalizationHelper.GetEntityCaption(typeof(RcnRule)), AllowMultipleValue = true, RowGroupNumber = 2 };

      // The date filter type cannot be left empty, which keeps a date mode selected for row group
      // 3.
      yield return new ParamViewItem() { Name = nameof(DateFilterType), PrmType = typeof(RcnStatsDateFilterType).AssemblyQualifiedName, Text = Reconciliation.BL.SR.DateFilterType, ReloadHard = true, AllowEmptyValue = false, RowGroupNumber = 3  };
      // DateFrom and DateTo both call the same client-side handler when they change, and their
      // startval and endval classes mark the range ends.
      yield return new ParamViewItem() { Name = nameof(DateFrom), PrmType = typeof(DateTime).FullName, Text = MiroLin.Tech.BL.SR.FromDate, OnChangeFunction = "braderex.moduleData[\"braderex.rcnStatsPortlets\"].instance.setMinMaxDateValue", RowGroupNumber = 3 , CssClass = "col-lg-3 col-md-6 startval" };
      yield return new ParamViewItem() { Name = nameof(DateTo), PrmType = typeof(DateTime).FullName, Text = MiroLin.Tech.BL.SR.ToDate, OnChangeFunction = "braderex.moduleData[\"braderex.rcnStatsPortlets\"].instance.setMinMaxDateValue", RowGroupNumber = 3, CssClass = "col-lg-3 col-md-6 endval" };


      // ENUM_FLAT is used for both enum fields in row group 4. The Period field carries both
      // startval and endval, and its change handler is separate from the date handler.
      yield return new ParamViewItem() { Name = nameof(Period), PrmType = typeof(RcnStatsPeriod).AssemblyQualifiedName, Text = Reconciliation.BL.SR.RcnResPeriod, Modifier = "ENUM_FLAT", OnChangeFunction = "braderex.moduleData[\"braderex.rcnStatsPortlets\"].instance.onPeriodEnumChange", RowGroupNumber = 4, CssClass = "col-lg-5 col-md-6 startval endval" };
      yield return new ParamViewItem() { Name = nameof(StatsForEntity), PrmType = typeof(RcnStatsDimention).AssemblyQualifiedName, Text = Reconciliation.BL.SR.DimentionBy, Modifier = "ENUM_FLAT", ReloadHard = true, RowGroupNumber = 4, CssClass = "col-lg-7 col-md-12" };
    }

    /// <summary>
    /// The default date window covers the last ten days of the current user's time. For example,
    /// with a current day of the 20th, DateFrom is the 10th and DateTo is the 20th, both formatted
    /// as strings with CSharpDateFormat.
    /// </summary>
    protected override void SetDefaultValues()
    {
      base.SetDefaultValues();
      var defLowerValue = DateTimeHelper.CurrentUserNow;
      defLowerValue = defLowerValue.AddDays(-10);
      DateFrom = defLowerValue.ToString(MiroLin.BL.Localization.BaseLocalizationHelper.CSharpDateFormat);
      // The current time is read again here, not derived from the value used for DateFrom.
      defLowerValue = DateTimeHelper.CurrentUserNow;
      DateTo = defLowerValue.ToString(MiroLin.BL.Localization.BaseLocalizationHelper.CSharpDateFormat);
    }

    /// <summary>
    /// This is the inverse of FillFilterEntity. It copies entity collections and enums back into
    /// the string properties that the form shows.
    /// </summary>
    protected override void SetRegularValues<T>(T filter)
    {
      if (filter == null) throw new ArgumentNullException(nameof(filter));

      base.SetRegularValues(filter);

      // T is generic here, so the cast goes through object to reach RcnResultStatsFilter.
      var entityFilter = (RcnResultStatsFilter)((object)filter);
      // Ids are joined without spaces, so companies 3 and 7 give "3,7". An empty collection gives
      // an empty string, which FillFilterEntity then skips.
      CompanyIds = string.Join(",", entityFilter.Companies.Select(c => c.Id));
      BankIds = string.Join(",", entityFilter.Banks.Select(c => c.Id));
      BranchIds = string.Join(",", entityFilter.Branches.Select(c => c.Id));
      BTCIds = string.Join(",", entityFilter.BTCs.Select(c => c.Id));

      // The enum is written as its member name, matching what FastEnum.Parse expects in
      // FillFilterEntity.
      StatsForEntity = entityFilter.DimentionForStats.ToStringEnumVal();

      Period = entityFilter.Period.ToStringEnumVal();
      DateFilterType = entityFilter.DateFilterType.ToStringEnumVal();
    }

    #endregion Methods
  }
}
