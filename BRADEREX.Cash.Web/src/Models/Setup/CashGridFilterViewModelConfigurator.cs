/*
 * Builds the edit form for a cash grid filter entity from one page group of five pages: general
 * info, entities, format, period and options. Each shown property gets a sort position, a page
 * and, where needed, a titled property group, a lookup display field, a data type or an enum
 * widget. Properties marked to skip get no position and no page. The record caption is taken from
 * the entity's Code.
 */
namespace BRADEREX.Cash.Web.Models.Setup
{
  using System.Collections.Generic;
  using System.ComponentModel.DataAnnotations;
  using BRADEREX.Cash.BL.Data.CPW;
  using BRADEREX.Cash.BL.Reporting.Filters;
  using BRADEREX.Cash.BL.Setup;
  using BRADEREX.GeneralSetup.BL;
  using BRADEREX.GeneralSetup.Web;
  using MiroLin.BL;
  using MiroLin.Tech.BL.EntityProjectionSettings;
  using MiroLin.Tech.BL.Users;
  using MiroLin.Web.ViewModelConfiguration;
  using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
  using MiroLin.Web.ViewModelConfiguration.Metadata;
  using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
  using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
  using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

  public class CashGridFilterViewModelConfigurator : ViewModelConfigurator<CashGridFilter, long>
  {
    /// <summary>
    /// The caption is read from the entity's Code, so a filter with no Code has no caption text of
    /// its own.
    /// </summary>
    public override string GetCaptionId(object entity)
    {
      return base.GetCaptionIdFromEntity(x => x.Entity.Code, entity);
    }

    protected override void InitializeCustomDisplay()
    {
      base.InitializeCustomDisplay();
      PageGroup page_group_1 = new(0, true);
      // The postfix increment hands the pages positions 0 to 4 in the order they are declared
      // here, so reordering these lines reorders the pages.
      int page_1_order = 0;
      Page page_1 = new(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, page_1_order++, true);
      Page page_2 = new(() => Cash.Web.SR.Entities, page_1_order++, false);
      Page page_3 = new(() => Cash.Web.SR.Format, page_1_order++, false);
      Page page_4 = new(() => Cash.Web.SR.Period, page_1_order++, false);
      Page page_5 = new(() => Cash.Web.SR.Options, page_1_order++, false);
      // This one counter runs across all pages. The first property takes 0 and each later Define
      // takes the next value through the prefix increment. Inserting a line here shifts the
      // position of every property defined after it.
      int condition_1_order = 0;
      Define<string>(e => e.Entity.Code).SetPropertyOrder(condition_1_order).SetPageToGroup(page_group_1, page_1);
      Define<bool>(e => e.Entity.IsDefault).SetPropertyOrder(++condition_1_order).SetPageToGroup(page_group_1, page_1);
      // The filter lambda runs only when the lookup is built. The repository is resolved from the
      // IoC container at that point, so the profile choices follow the current user. Each choice
      // is shown by its Code.
      Define<UserProfile>(e => e.Entity.Profile).SetPropertyOrder(++condition_1_order).SetPageToGroup(page_group_1, page_1).SetLookupDisplayProperty<UserProfile>(e => e.Code).SetLookupPropertyFilters(() => IocContainer.Get<IUserProfileRepository>().GetCurrentUserProfilesAsFilterParameters());
      Define<DefaultViewType>(e => e.Entity.DefaultView).SetPropertyOrder(++condition_1_order).SetPageToGroup(page_group_1, page_1);

      // LayoutId is stored as a long but is edited as plain text, with string given as its fake
      // type.
      Define<long>(e => e.Entity.LayoutId).SetPropertyOrder(++condition_1_order).SetPageToGroup(page_group_1, page_1).SetDataType(DataType.Text).SetFakeType(typeof(string));
      // The path and its suffix are kept out of sight but are still defined, unlike the skipped
      // properties below.
      Define<string>(e => e.Entity.EntityPath).SetHiddenInput(false,true);
      Define<string>(e => e.Entity.EntityPathSuffix).SetHiddenInput(false,true);
      // The drop-down list takes its items from the CashViewType type itself.
      Define<CashViewType>(e => e.Entity.ViewType).SetDropDownListEntity(typeof(CashViewType)).SetPropertyOrder(++condition_1_order).SetPageToGroup(page_group_1, page_1);
      Define<bool>(e => e.Entity.ShowFullBalance).SetPropertyOrder(++condition_1_order).SetPageToGroup(page_group_1, page_1);
      Define<bool>(e => e.Entity.ShowAllRows).SetPropertyOrder(++condition_1_order).SetPageToGroup(page_group_1, page_1);
      Define<bool>(e => e.Entity.ExpandAll).SetPropertyOrder(++condition_1_order).SetPageToGroup(page_group_1, page_1);
      // The display name is replaced with the BL resource text for Account2Cash.
      Define<ISet<Account2Cash>>(e => e.Entity.Accounts).SetPropertyOrder(++condition_1_order).SetPageToGroup(page_group_1, page_2).SetDisplayName(BRADEREX.Cash.BL.SR.Account2Cash);
      Define<ISet<Company>>(e => e.Entity.Companies).SetPropertyOrder(++condition_1_order).SetPageToGroup(page_group_1, page_2);
      Define<ISet<Bank>>(e => e.Entity.Banks).SetPropertyOrder(++condition_1_order).SetPageToGroup(page_group_1, page_2);
      Define<ISet<Currency>>(e => e.Entity.Currencies).SetPropertyOrder(++condition_1_order).SetPageToGroup(page_group_1, page_2);
      // Branches is skipped and uses no position from the counter, unlike the four sets above it
      // on the entities page.
      Define<ISet<BankBranch>>(e => e.Entity.Branches).SetToSkip();
      // This group collects the conversion currency, the reference currency and the quotation
      // place on the format page.
      PropertyGroup exchange = new(() => BRADEREX.GeneralSetup.BL.SR.CcyConversion, true);
      // Currencies in both lookups are shown by their Id, while the quotation place is shown by
      // its Code.
      Define<Currency>(e => e.Entity.Ccy).SetPropertyOrder(++condition_1_order).SetGroup(exchange).SetLookupDisplayProperty<Currency>(e => e.Id).SetPageToGroup(page_group_1, page_3);
      Define<Currency>(e => e.Entity.RefCcy).SetPropertyOrder(++condition_1_order).SetGroup(exchange).SetLookupDisplayProperty<Currency>(e => e.Id).SetPageToGroup(page_group_1, page_3);
      Define<QuotationPlace>(e => e.Entity.QuotationPlace).SetPropertyOrder(++condition_1_order).SetGroup(exchange).SetLookupDisplayProperty<QuotationPlace>(e => e.Code).SetPageToGroup(page_group_1, page_3);

      PropertyGroup rate_options = new(() => Cash.Web.SR.RateOptions, true);
      Define<RateDateOptions>(e => e.Entity.RateDateOptions).SetPropertyOrder(++condition_1_order).SetGroup(rate_options).SetEnumChoice().SetPageToGroup(page_group_1, page_3);
      Define<RateTypeOptions>(e => e.Entity.RateType).SetPropertyOrder(++condition_1_order).SetGroup(rate_options).SetEnumChoice().SetPageToGroup(page_group_1, page_3);

      PropertyGroup period = new(() => Cash.Web.SR.Period, true);
      // TimeStep is the only period field shown as a drop-down built from its enum type.
      Define<CashDateStep>(e => e.Entity.TimeStep).SetDropDownListEntity(typeof(CashDateStep)).SetPropertyOrder(++condition_1_order).SetGroup(period).SetPageToGroup(page_group_1, page_4);
      // FromDate and ToDate are held as strings but are edited with date inputs.
      Define<string>(e => e.Entity.FromDate).SetPropertyOrder(++condition_1_order).SetGroup(period).SetPageToGroup(page_group_1, page_4).SetDataType(System.ComponentModel.DataAnnotations.DataType.Date);
      Define<string>(e => e.Entity.ToDate).SetPropertyOrder(++condition_1_order).SetGroup(period).SetPageToGroup(page_group_1, page_4).SetDataType(System.ComponentModel.DataAnnotations.DataType.Date);

      PropertyGroup date_options = new(() => BRADEREX.Cash.BL.SR.DateType, true);
      // The label is suppressed, so the enum choice is headed only by the group caption.
      Define<CashDateType>(e => e.Entity.DateType).SetPropertyOrder(++condition_1_order).SetEnumChoice().SetLabelSupress().SetGroup(date_options).SetPageToGroup(page_group_1, page_4);
      // The three include flags on the options page belong to no property group.
      Define<bool>(e => e.Entity.IncludeOriginal).SetPropertyOrder(++condition_1_order).SetPageToGroup(page_group_1, page_5);
      Define<bool>(e => e.Entity.IncludeConfirmed).SetPropertyOrder(++condition_1_order).SetPageToGroup(page_group_1, page_5);
      Define<bool>(e => e.Entity.IncludeActual).SetPropertyOrder(++condition_1_order).SetPageToGroup(page_group_1, page_5);
      // None of these five properties appears on any page, and none of them takes a position.
      Define<BankBalanceProvider>(e => e.Entity.BankBalanceProvider).SetToSkip();
      Define<CashBalanceType>(e => e.Entity.CashBalanceType).SetToSkip();
      Define<bool>(e => e.Entity.HideInterco).SetToSkip();
      Define<bool>(e => e.Entity.OnlyWithDiscrepancy).SetToSkip();
      Define<BankBalanceAvailability>(e => e.Entity.BankBalanceAvailability).SetToSkip();
    }
  }
}
