/*
 * Sets up the account format card: its card name and title, and a view model configurator that
 * places the entity's fields in three display groups in a fixed order. The format fields in the
 * last group are disabled whenever the format being shown is already referenced, for the matching
 * identifier type, by any of four kinds of bank account identifier. That group also carries an
 * HTML help block listing the part codes and character masks a format formula may use.
 */
namespace BRADEREX.GeneralSetup.Web.Models.AccountFormat
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using System.Web.Mvc;
    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
    using MiroLin.BL;
    using MiroLin.BL.Validation.CustomValidation.IBAN;
    using MiroLin.Tools;
    using MiroLin.Web.Extenders;
    using MiroLin.Web.Models.CardModel;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.Metadata;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using SR = BRADEREX.GeneralSetup.Web.SR;

    /// <summary>
    /// Ties the card to AccountFormatViewModelConfigurator, which supplies its field layout and
    /// editing rules.
    /// </summary>
    public class AccountFormatCardModel : ConfiguredCardModel<AccountFormatViewModelConfigurator>
    {

        public override string GetCardName()
        {
            return "AccountFormatCard";
        }

        public override string GetEntityTitle()
        {
            return BRADEREX.GeneralSetup.BL.SR.AccountFormat;
        }
    }

    public class AccountFormatViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<AccountFormat, short>
    {
        /// <summary>
        /// The caption shown for an entity is taken from its Code.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // One counter runs across all three groups, so the ten fields get orders 0 through 9
            // in the sequence they are defined here.
            int i = 0;
            PropertyGroup generalGroup = new PropertyGroup(() => SR.GeneralInfo);
            var codeD = Define(af => af.Entity.Code).SetGroup(generalGroup).SetPropertyOrder(i);
            var descrD = Define(af => af.Entity.Description).SetGroup(generalGroup).SetPropertyOrder(++i);
            var notesD = Define(af => af.Entity.Notes).SetGroup(generalGroup).SetPropertyOrder(++i).SetKendoEditor();

            PropertyGroup defaultGroup = new PropertyGroup(() => BRADEREX.GeneralSetup.BL.SR.Country);
            // The country lookup displays each country's Description rather than its key.
            var countryD = Define(af => af.Entity.Country).SetLookupDisplayProperty(
                new PropertyPathInfo((Expression<System.Func<Country, string>>)(c => c.Description))).SetGroup(defaultGroup).SetPropertyOrder(++i);
            var defaultCD = Define(af => af.Entity.DefaultForCountry).SetGroup(defaultGroup).SetPropertyOrder(++i);
            var priorityD = Define(af => af.Entity.Priority).SetGroup(defaultGroup).SetPropertyOrder(++i);

            // The formula group gets the help HTML built by
            // GetAccountFormatFormulaDescriptionHTML, shown with its fields.
            PropertyGroup formulaGroup = new PropertyGroup(() => BRADEREX.GeneralSetup.BL.SR.FormatsSetup, htmlString: GetAccountFormatFormulaDescriptionHTML());

            // Each format field is disabled when IsFormatEditable returns false. The expression
            // passed only locates the property's metadata, from which the containing AccountFormat
            // is read, and the identifier type picks which usage is checked. IbanIndependent
            // shares the IBAN check, and FreeFormSupported shares the free-form check.
            var bbanD = Define(af => af.Entity.BBANFormat).SetGroup(formulaGroup).SetPropertyOrder(++i).SetDisabled(
                (html, model) => !IsFormatEditable(html, baf => baf.Entity.BBANFormat, AccountIDType.Local));

            var ibanIndepD = Define(af => af.Entity.IbanIndependent).SetGroup(formulaGroup).SetPropertyOrder(++i).
                SetDisabled((html, model) => !IsFormatEditable(html, baf => baf.Entity.IBANFormat, AccountIDType.Iban));

            var ibanD = Define(af => af.Entity.IBANFormat).SetGroup(formulaGroup).SetPropertyOrder(++i).
                SetDisabled((html, model) => !IsFormatEditable(html, baf => baf.Entity.IBANFormat, AccountIDType.Iban));
            var ffSupportedD = Define(af => af.Entity.FreeFormSupported).SetDisabled(
                (html, model) => !IsFormatEditable(html, baf => baf.Entity.FreeFormat, AccountIDType.FreeForm)).
                SetGroup(formulaGroup).SetPropertyOrder(++i);
            var ffD = Define(af => af.Entity.FreeFormat).SetDisabled(
                (html, model) => !IsFormatEditable(html, baf => baf.Entity.FreeFormat, AccountIDType.FreeForm)).
                SetGroup(formulaGroup).SetPropertyOrder(++i);
        }

        /// <summary>
        /// Returns false as soon as any of the four identifier validators reports the format Id as
        /// used for formatType, and true only when none of them do.
        /// </summary>
        private static bool IsFormatEditable(HtmlHelper html,
            Expression<System.Func<EntityWithExtenders<AccountFormat, short>, string>> expr, AccountIDType formatType)
        {
            // The metadata container for the property named by expr is the AccountFormat being
            // edited, and its Id is what every usage check looks up.
            var baf = (AccountFormat)html.ViewData.ModelMetadata.GetPropertyMetadata(LinqHelper.GetFullPropertyNameFromExpression(expr)).Container;
            return BankAccountIdentifierValidatorBase<BankAccountIdentifierC, Account>.IsFormatUsed((baf).Id, formatType) ||
                   BankAccountIdentifierValidatorBase<BankAccountIdentifierCP, CounterPartyAccount>.IsFormatUsed((baf).Id, formatType) ||
                   BankAccountIdentifierValidatorBase<BankAccountIdentifierB, BankAccount>.IsFormatUsed((baf).Id, formatType) ||
                   BankAccountIdentifierValidatorBase <BankAccountIdentifierBB, BankBranchAccount>.IsFormatUsed((baf).Id, formatType) ? false : true;
        }

        /// <summary>
        /// Builds two table rows: one spanning both columns with the formula syntax text, and one
        /// split into two cells listing the part codes and the masks.
        /// </summary>
        private static string GetAccountFormatFormulaDescriptionHTML()
        {
            // The part names are upper-cased with spaces replaced by underscores before being
            // placed into FormulaDescription, which is formatted with the invariant culture.
            string row = "<tr class='card-group-info'><td colspan=2>" + string.Format(Cult.Inv(), SR.FormulaDescription,
                                                                                      SR.PART_CODE.ToUpperInvariant().Replace(" ", "_"),
                                                                                      SR.PART_LENGTH.ToUpperInvariant().Replace(" ", "_"),
                                                                                      SR.CHAR_MASK.
                                                                                          ToUpperInvariant().
                                                                                          Replace(" ", "_"), SR.ExactValue) + "</td></tr>";
            string end = @"<tr class='card-group-info'><td style='padding-bottom: 20px;'>";
            List<string> mapped = new List<string>();
            mapped.Add(SR.PossibleCodes + ":<br>");
            // Each field code is listed with its localized description, looked up by the resource
            // key prefix followed by the mapped value.
            foreach (KeyValuePair<AccountFormatModel.BAFFields, string> pair in AccountFormatModel.FieldsMap)
            {
                mapped.Add("- " + pair.Key.ToStringEnum() + ": " + BRADEREX.GeneralSetup.BL.SR.Keys_SR.GetString("ibanControl_FieldMask_" + pair.Value) + "<br/>");
            }
            mapped.Add("<br>" + SR.PossibleMasks + ":<br>");
            mapped.Add("- L: " + SR.Lowercase +"<br/>");
            mapped.Add("- U: " + SR.Uppercase + "<br/>");
            mapped.Add("- N: " + SR.Numeric + "<br/>");
            mapped.Add("- " + SR.Combination + "</td></tr>");

            // Splits the list into two cells by inserting a cell break just past the midpoint. For
            // example, with three field codes the list holds nine strings, 9/2+1 is 5, so the
            // break lands before the L mask entry. The last entry already closes the cell and the
            // row.
            mapped.Insert(mapped.Count/2 + 1, "</td><td style='padding-bottom: 20px;'>");

            return row + end + string.Concat(mapped);
        }
    }
}
