/*
 * Configures how the balancing transfer template view model is shown and edited, covering field
 * order, grouping, lookups and links between fields. InitializeCustomDisplay runs the base setup
 * and then three section initializers that share one counter passed by ref, so property order runs
 * on from one section to the next. The account picked in AccToDb copies its currency into TrnCcy
 * and its master id into DebIDFilterId. The AccToCr lookup is filtered by AccToDb and copies its
 * master id into CreIDFilterId. Those two filter ids then limit the DebID and CreID lookups to
 * main identifiers of that owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.EconomicType;
using static BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration.PropertyTemplates;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Cash.Web.Models.Payment
{
  public class BalancingTransferTemplateViewModelConfigurator :
    TemplateViewModelConfiguratorBase<BalancingTransferEntityTemplateVm>
  {
    protected override void InitializeCustomDisplay()
    {
      base.InitializeCustomDisplay();

      // The counter starts at 100 and each Define bumps it. Participants takes 100–105 (six
      // fields), properties take 106–109 and additional info starts at 110.
      var i = 100;
      InitializeParticipants(ref i);
      InitializeProperties(ref i);
      InitializeAdditionalInfo(ref i);

      // This runs after InitializeProperties, so it applies on top of the order and group that
      // TrnCcy was given there.
      Define(e => e.Entity.TrnCcy).SetToSkip();

      // These two ids hold master ids copied in by the AccToDb and AccToCr lookups. DebID and
      // CreID read them as filter sources.
      Define(e => e.Entity.DebIDFilterId).SetHiddenInput(false);
      Define(e => e.Entity.CreIDFilterId).SetHiddenInput(false);
    }

    protected override void InitializeIdentification(ref int i)
    {
      base.InitializeIdentification(ref i);

      // A new group instance is created on each call, and only Type and Description are placed in
      // it.
      var identificationGroup = new PropertyGroup(() => SR.Identification);

      Define(e => e.Entity.GeneralInfo).SetPropertyOrder(i++);
      // The type lookup offers only cash transaction types whose Category equals the string value
      // of the Balancing category.
      Define(e => e.Entity.GeneralInfo.Type)
        .SetPropertyOrder(i++)
        .SetGroup(identificationGroup)
        .SetLookupPropertyFilters(
          new EntityFilterParametersBuilder<CashTransactionType, int>()
            .Add(x => x.Category, FilterOperator.Equal, CashTransactionCategory.Balancing.ToStringEnumVal()));

      Define(e => e.Entity.GeneralInfo.Description)
        .SetPropertyOrder(i++)
        .SetGroup(identificationGroup)
        .SetDataType(DataType.MultilineText);
    }

    protected void InitializeParticipants(ref int i)
    {
      // The filter keeps accounts whose Master.Branch.Code is null. The same instance is passed to
      // both the AccToDb and AccToCr lookups, so they filter alike.
      var accountLookupFilterParameters = new EntityFilterParameters();
      accountLookupFilterParameters.AddFilter(new PropertyPathInfo(typeof(Account2Cash), "Master.Branch.Code"),
        FilterOperator.Null);

      var participants = new PropertyGroup(() => SR.Participants);
      Define(e => e.Entity.Participants).SetPropertyOrder(i++);

      Define(e => e.Entity.Participants.AccToDb).SetPropertyOrder(i++).SetGroup(participants)
        .SetInitialisedProperties(new List<InitializePropertyInfo>
        {
          new InitializePropertyInfo
          {
            // The master currency id is used as both the id and the text copied into TrnCcy.
            TargetProperty = PropertyPathInfo.Create<BalancingTransferVM, string>(vm => vm.TrnCcy.Id),
            SourceIdProperty = PropertyPathInfo.Create<Account2Cash, string>(acc => acc.Master.Currency.Id),
            SourceTextProperty = PropertyPathInfo.Create<Account2Cash, string>(acc => acc.Master.Currency.Id)
          },
          new InitializePropertyInfo
          {
            TargetProperty = PropertyPathInfo.Create<BalancingTransferVM, long?>(vm => vm.DebIDFilterId),
            SourceIdProperty = PropertyPathInfo.Create<Account2Cash, long>(acc => acc.Master.Id),
            SourceTextProperty = PropertyPathInfo.Create<Account2Cash, long>(acc => acc.Master.Id)
          }
        })
        .SetLookupPropertyFilters(accountLookupFilterParameters)
        .SetLookupDisplayProperty(new PropertyPathInfo((Account2Cash acc) => acc.Master.Code));

      // The AccToCr lookup is filtered so Account2Cash.Id equals the chosen AccToDb.Id. For
      // example, if debit account 42 is chosen, only account 42 is offered.
      Define(e => e.Entity.Participants.AccToCr).SetPropertyOrder(i++).SetGroup(participants)
        .SetPropertyFilteredBy(
          new List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>>
          {
            Tuple.Create(
              PropertyPathInfo.Create<BalancingTransferVM, long>(vm => vm.Participants.AccToDb.Id),
              PropertyPathInfo.Create<Account2Cash, long>(acc => acc.Id),
              FilterOperator.Equal.ToStringEnum(),
              (PropertyPathInfo)null,
              true,
              false)
          },
          new List<InitializePropertyInfo>
          {
            new InitializePropertyInfo
            {
              // This copies the credit account's master id into CreIDFilterId, which later narrows
              // the CreID lookup.
              TargetProperty = PropertyPathInfo.Create<BalancingTransferVM, long?>(vm => vm.CreIDFilterId),
              SourceIdProperty = PropertyPathInfo.Create<Account2Cash, long>(acc => acc.Master.Id),
              SourceTextProperty = PropertyPathInfo.Create<Account2Cash, long>(acc => acc.Master.Id)
            }
          })
          .SetLookupPropertyFilters(accountLookupFilterParameters)
          .SetLookupDisplayProperty(new PropertyPathInfo((Account2Cash acc) => acc.Master.Code));

      // Identifiers must have Main equal to true (invariant string) and an Owner.Id matching
      // DebIDFilterId. For example, a debit account with master id 7 offers only main identifiers
      // owned by 7, and each is shown by its Value.
      Define(e => e.Entity.Participants.DebID).SetPropertyOrder(i++).SetGroup(participants)
          .SetLookupPropertyFilters(
            new EntityFilterParametersBuilder<BankAccountIdentifierC, long>()
              .Add(ent => ent.Main, FilterOperator.Equal, true.ToStringInvariant()))
        .SetPropertyFilteredBy(
          PropertyPathInfo.Create<BalancingTransferVM, long?>(vm => vm.DebIDFilterId),
          PropertyPathInfo.Create<BankAccountIdentifierC, long>(x => x.Owner.Id),
          PropertyPathInfo.Create<BankAccountIdentifierC, long>(x => x.Owner.Id), "Equal")
        .SetLookupDisplayProperty(new PropertyPathInfo((BankAccountIdentifierC x) => x.Value));

      // This mirrors DebID but reads CreIDFilterId, so it depends on the AccToCr selection rather
      // than AccToDb.
      Define(e => e.Entity.Participants.CreID).SetPropertyOrder(i++).SetGroup(participants)
          .SetLookupPropertyFilters(
            new EntityFilterParametersBuilder<BankAccountIdentifierC, long>()
              .Add(ent => ent.Main, FilterOperator.Equal, true.ToStringInvariant()))
        .SetPropertyFilteredBy(
          PropertyPathInfo.Create<BalancingTransferVM, long?>(vm => vm.CreIDFilterId),
          PropertyPathInfo.Create<BankAccountIdentifierC, long>(x => x.Owner.Id),
          PropertyPathInfo.Create<BankAccountIdentifierC, long>(x => x.Owner.Id), "Equal")
        .SetLookupDisplayProperty(new PropertyPathInfo((BankAccountIdentifierC x) => x.Value));

      // The credit account's master currency id is shown as its own field at the end of the
      // participants group.
      Define(e => e.Entity.Participants.AccToCr.Master.Currency.Id).SetPropertyOrder(i++).SetGroup(participants);
    }

    protected void InitializeProperties(ref int i)
    {
      var transferGroup = new PropertyGroup(() => SR.Transfer);

      var cashDirectionConverter = IocContainer.Get<ICashDirectionConverter>();
      // The transfer amount is paired with the countervalue amount, and both use TrnCcy as their
      // currency.
      // This version's currency amount template needs a debit flag the template has not: the
      // amounts and currency are defined as plain fields of the group.
      Define(e => e.Entity.TrnAmount).SetPropertyOrder(i++).SetGroup(transferGroup);
      // TrnCcy is ordered directly after TrnAmount, since TrnCcy is the currency for the amounts.
      Define(e => e.Entity.TrnCcy).SetPropertyOrder(i++).SetGroup(transferGroup);

      // The countervalue amount is ordered in the group but disabled, so it is shown and not
      // edited.
      Define(e => e.Entity.CntrvAmount).SetPropertyOrder(i++).SetGroup(transferGroup).SetDisabled();

      // The countervalue currency is skipped, consistent with both amounts using TrnCcy.
      Define(e => e.Entity.CntrvCcy)
        .SetToSkip();

      // The date spans three table columns, filling its row after the three amount and currency
      // fields.
      Define(e => e.Entity.TrnDate).SetPropertyOrder(i++)
        .SetGroup(transferGroup)
        .SetTableColspan(3);

      // HasWarnings is skipped, and XEyeState stays in the form as a hidden input.
      Define(e => e.Entity.HasWarnings)
        .SetToSkip();
      Define(e => e.Entity.XEyeState)
        .SetHiddenInput(false);
    }

    protected void InitializeAdditionalInfo(ref int i)
    {
      var additionalInfoGroup = new PropertyGroup(() => SR.AdditionalInfo);

      Define(e => e.Entity.Purpose).SetPropertyOrder(i++).SetGroup(additionalInfoGroup);
      Define(e => e.Entity.InstructionPriority).SetPropertyOrder(i++).SetGroup(additionalInfoGroup);
      // Economic type lookups are displayed by Description rather than the default display
      // property.
      Define(e => e.Entity.EconomicType).SetPropertyOrder(i++).SetGroup(additionalInfoGroup)
        .SetLookupDisplayProperty((EconomicType e) => e.Description);
      Define(e => e.Entity.Country).SetPropertyOrder(i++).SetGroup(additionalInfoGroup);
      // Reasons is edited as multiline text, like the identification Description.
      Define(e => e.Entity.Reasons).SetPropertyOrder(i++).SetGroup(additionalInfoGroup).SetDataType(DataType.MultilineText);
    }
  }
}
