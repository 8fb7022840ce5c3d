/*
 * Builds the display card for CashFlowWithSepa records by overriding InitializeCustomDisplay,
 * which applies the base layout and then registers each property in turn. Every field starts with
 * a DefineOrdered call. Its result goes inward-out through GroupPropertyDescriptor.SetGroup and
 * then, for most fields, SetDisplay, SetTableColspan or both, so each call decorates the same
 * property definition. Six PropertyGroup locals hold the sections, and each is built from a
 * TableLayoutBuilder wrapping a PropertiesLayoutBuilder. The Id field alone is defined with Define
 * rather than DefineOrdered and is given no group.
 */
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration;
using ViewModelConfiguration = MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using CardGeneration = MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.Web;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.Web.Models.Setup
{
  /// <summary>
  /// Lays out the display card for CashFlowWithSepa in groups: general information, additional
  /// information, transaction identification, instructed amount, debtor and creditor.
  /// </summary>
  public class CashFlowWithSepaVmConfigurator : ExtenderVMConfigurator<CashFlowWithSepa, long>
  {
    /// <summary>
    /// Builds the whole card in one pass. Each PropertyGroup local is created just before the
    /// fields that name it, so it must be declared above any SetGroup call that passes it. Moving a
    /// field block means moving or reusing the matching group variable too.
    /// </summary>
    protected override void InitializeCustomDisplay()
    {
      // The base layout is applied first so the groups defined below are added on top of it.
      base.InitializeCustomDisplay();

      #region Identity

      // Ties the identity field to the SEPA info tab so the card opens under that tab.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.AdditionalControllerInfoPropertyMetadataDescriptor.SetAdditionalControllerInfo(Define(e => e.Id), SR.SepaInfoTab);

      #endregion

      #region General Information
      // General information group; the fields below keep the order in which DefineOrdered is
      // called.
      CardGeneration.PropertyGroup generalInfoGroup = new CardGeneration.PropertyGroup(() => GeneralSetup.Web.SR.GeneralInfo,
        new CardGeneration.TableLayoutBuilder(new CardGeneration.PropertiesLayoutBuilder()));

      // Each SetDisplay call takes its label and description from GeneralSetup.BL.SR under the key
      // given as name, so renaming a property also means checking that resource key.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.AdditionalTransactionInfo), generalInfoGroup), name: "AdditionalTransactionInfo", description: "AdditionalTransactionInfo", resourceType: typeof(GeneralSetup.BL.SR));
      // Second of five fields in the general group. The same string is passed as name and as
      // description, so both texts share one key. Giving it a separate description means passing a
      // different string in the description argument.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.RemittanceInformation), generalInfoGroup), name: "RemittanceInformation", description: "RemittanceInformation", resourceType: typeof(GeneralSetup.BL.SR));
      // No SetDisplay here, so this field keeps whatever label the default conventions give it.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
        DefineOrdered(p => p.AccountServicerReference), generalInfoGroup);
      // SetDisplay wraps what SetGroup returns. Leaving out the outer call, as for the two
      // servicer references around this field, keeps the grouping and only drops the explicit
      // display text.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.RemittanceInformationRef), generalInfoGroup), name: "RemittanceInformationRef", description: "RemittanceInformationRef", resourceType: typeof(GeneralSetup.BL.SR));
      // Like the reference above, this one has no explicit display text.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
        DefineOrdered(p => p.AccountServicerReference2), generalInfoGroup);

      // Additional information goes in a separate group so each long line can take the full row.
      CardGeneration.PropertyGroup generalInfoGroupPart2 = new CardGeneration.PropertyGroup(() => GeneralSetup.BL.SR.AdditionalInformation,
        new CardGeneration.TableLayoutBuilder(new CardGeneration.PropertiesLayoutBuilder()));

      // A colspan of 3 stretches the field across the row; the five fields that follow repeat this
      // to keep one free-text line per row.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.TableColspanPropertyDescriptor.SetTableColspan(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.AdditionalInformation1), generalInfoGroupPart2), 3);

      // This group's heading is read from GeneralSetup.BL.SR, while the other five group headings
      // come from GeneralSetup.Web.SR. A renamed heading key therefore has to be checked in the
      // matching type. Each heading is passed as a lambda, not a string, so its text is fetched
      // whenever PropertyGroup evaluates it.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.TableColspanPropertyDescriptor.SetTableColspan(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.AdditionalInformation2), generalInfoGroupPart2), 3);

      // SetTableColspan receives what SetGroup returns, so the group and the colspan land on the
      // same property definition. None of these six lines passes through SetDisplay.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.TableColspanPropertyDescriptor.SetTableColspan(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
        DefineOrdered(p => p.AdditionalInformation3), generalInfoGroupPart2), 3);

      // Fourth of six lines. At one line per 3-wide row, the group takes six rows, i.e. 6 × 3 = 18
      // table cells.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.TableColspanPropertyDescriptor.SetTableColspan(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
        DefineOrdered(p => p.AdditionalInformation4), generalInfoGroupPart2), 3);

      // A seventh line would need another DefineOrdered call with the same group and a colspan of
      // 3, placed where it should appear among these.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.TableColspanPropertyDescriptor.SetTableColspan(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
        DefineOrdered(p => p.AdditionalInformation5), generalInfoGroupPart2), 3);

      // Last of the six free-text lines. Its colspan of 3 keeps it alone in the final row of this
      // group, before the transaction group starts.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.TableColspanPropertyDescriptor.SetTableColspan(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
        DefineOrdered(p => p.AdditionalInformation6), generalInfoGroupPart2), 3);

      #endregion

      #region Transaction Identification

      // Groups the payment identifiers; their order on the card follows these calls.
      CardGeneration.PropertyGroup transactionIdentificationGroup = new CardGeneration.PropertyGroup(() => GeneralSetup.Web.SR.Transaction,
        new CardGeneration.TableLayoutBuilder(new CardGeneration.PropertiesLayoutBuilder()));

      // First of four identifiers. None of them sets a colspan, so each takes the layout builder's
      // default width, unlike the free-text lines above.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.InstructionId), transactionIdentificationGroup), name: "InstructionId", description: "InstructionId", resourceType: typeof(GeneralSetup.BL.SR));
      // Each field here passes GeneralSetup.BL.SR as resourceType, while the group heading comes
      // from GeneralSetup.Web.SR. Field keys and heading keys therefore live in different types.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
         DefineOrdered(p => p.EndToEndId), transactionIdentificationGroup), name: "EndToEndId", description: "EndToEndId", resourceType: typeof(GeneralSetup.BL.SR));
      // The key string equals the property name, the pattern every SetDisplay call in this method
      // follows. Renaming TransactionId also means changing this string.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.TransactionId), transactionIdentificationGroup), name: "TransactionId", description: "TransactionId", resourceType: typeof(GeneralSetup.BL.SR));
      // MandateId closes the group. A further identifier must be added before the region end to
      // stay in this group and appear after MandateId.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.MandateId), transactionIdentificationGroup), name: "MandateId", description: "MandateId", resourceType: typeof(GeneralSetup.BL.SR));

      #endregion

      #region Instructed Amount

      // Instructed amount, with its source currency and exchange rate shown together.
      CardGeneration.PropertyGroup instructedAmountGroup = new CardGeneration.PropertyGroup(() => GeneralSetup.Web.SR.InstructedAmount,
        new CardGeneration.TableLayoutBuilder(new CardGeneration.PropertiesLayoutBuilder()));

      // InstructedAmount is defined first, ahead of the currency and rate that follow it in this
      // group of three.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.InstructedAmount), instructedAmountGroup), name: "InstructedAmount", description: "InstructedAmount", resourceType: typeof(GeneralSetup.BL.SR));
      // The source currency sits between the amount and the rate. Like the amount, it gets
      // grouping and display text but no colspan.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.InstructedAmountSourceCurrency), instructedAmountGroup), name: "InstructedAmountSourceCurrency", description: "InstructedAmountSourceCurrency", resourceType: typeof(GeneralSetup.BL.SR));
      // The exchange rate is only laid out here. This method derives nothing from the amount or
      // the currency; it registers the field for display.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.InstructedAmountExchangeRate), instructedAmountGroup), name: "InstructedAmountExchangeRate", description: "InstructedAmountExchangeRate", resourceType: typeof(GeneralSetup.BL.SR));

      #endregion

      #region Debtor
      // Debtor fields come first, followed by the ultimate debtor fields in the same group.
      CardGeneration.PropertyGroup debtorGroup = new CardGeneration.PropertyGroup(() => GeneralSetup.Web.SR.Debtor,
        new CardGeneration.TableLayoutBuilder(new CardGeneration.PropertiesLayoutBuilder()));

      // First of eight debtor fields: five for the debtor (name, id, code, account, account id),
      // then three for the ultimate debtor.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.DebtorName), debtorGroup), name: "DebtorName", description: "DebtorName", resourceType: typeof(GeneralSetup.BL.SR));
      // As everywhere in this method, name and description get one identical string, so label and
      // description keys cannot drift apart unless one argument is edited alone.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.DebtorId), debtorGroup), name: "DebtorId", description: "DebtorId", resourceType: typeof(GeneralSetup.BL.SR));
      // DebtorCode is third. No debtor field sets a colspan, so they all use the default width,
      // unlike the last creditor field.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.DebtorCode), debtorGroup), name: "DebtorCode", description: "DebtorCode", resourceType: typeof(GeneralSetup.BL.SR));
      // DebtorAccount is followed by DebtorAccountId. The creditor group has no counterpart to
      // that field, so it holds seven fields against eight here.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.DebtorAccount), debtorGroup), name: "DebtorAccount", description: "DebtorAccount", resourceType: typeof(GeneralSetup.BL.SR));
      // DebtorAccountId closes the debtor's own fields; the ultimate debtor fields begin with the
      // next call.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.DebtorAccountId), debtorGroup), name: "DebtorAccountId", description: "DebtorAccountId", resourceType: typeof(GeneralSetup.BL.SR));
      // From here on the fields carry the Ultimate prefix. Their name, id, code order mirrors the
      // first three debtor fields, with no account field.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.UltimateDebtorName), debtorGroup), name: "UltimateDebtorName", description: "UltimateDebtorName", resourceType: typeof(GeneralSetup.BL.SR));
      // UltimateDebtorId is the second of the three ultimate debtor fields and the seventh field
      // in debtorGroup.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.UltimateDebtorId), debtorGroup), name: "UltimateDebtorId", description: "UltimateDebtorId", resourceType: typeof(GeneralSetup.BL.SR));
      // Last debtor field, bringing the group to eight fields. With no colspan, each takes the
      // default width.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
         DefineOrdered(p => p.UltimateDebtorCode), debtorGroup), name: "UltimateDebtorCode", description: "UltimateDebtorCode", resourceType: typeof(GeneralSetup.BL.SR));

      #endregion

      #region Creditor
      // Creditor fields, followed by the ultimate creditor fields.
      CardGeneration.PropertyGroup creditorGroup = new CardGeneration.PropertyGroup(() => GeneralSetup.Web.SR.Creditor,
        new CardGeneration.TableLayoutBuilder(new CardGeneration.PropertiesLayoutBuilder()));

      // Creditor fields follow the debtor's order of name, id, code, account, but this group
      // defines no account-id field.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.CreditorName), creditorGroup), name: "CreditorName", description: "CreditorName", resourceType: typeof(GeneralSetup.BL.SR));
      // CreditorId is second in the group. Its key string matches the property name, as in every
      // other SetDisplay call here.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.CreditorId), creditorGroup), name: "CreditorId", description: "CreditorId", resourceType: typeof(GeneralSetup.BL.SR));
      // CreditorCode is third, mirroring DebtorCode's position in the debtor group.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.CreditorCode), creditorGroup), name: "CreditorCode", description: "CreditorCode", resourceType: typeof(GeneralSetup.BL.SR));
      // CreditorAccount is the last of the creditor's own fields; the next call starts the
      // ultimate creditor fields.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.CreditorAccount), creditorGroup), name: "CreditorAccount", description: "CreditorAccount", resourceType: typeof(GeneralSetup.BL.SR));
      // Ultimate creditor name and id follow the same order as for the ultimate debtor. The third
      // ultimate field here is a BIC rather than a code.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.UltimateCreditorName), creditorGroup), name: "UltimateCreditorName", description: "UltimateCreditorName", resourceType: typeof(GeneralSetup.BL.SR));
      // UltimateCreditorId is sixth of seven. The field after it is the only one in the method
      // that gets both SetDisplay and SetTableColspan.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
          DefineOrdered(p => p.UltimateCreditorId), creditorGroup), name: "UltimateCreditorId", description: "UltimateCreditorId", resourceType: typeof(GeneralSetup.BL.SR));

      // Group, display and colspan are nested here so this last creditor field both gets a label
      // and fills a whole row.
      MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.TableColspanPropertyDescriptor.SetTableColspan(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor.SetDisplay(
        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(
         DefineOrdered(p => p.UltimateCreditorAnyBIC), creditorGroup), name: "UltimateCreditorAnyBIC", description: "UltimateCreditorAnyBIC", resourceType: typeof(GeneralSetup.BL.SR)), 3);


      #endregion

    }


  }
}
