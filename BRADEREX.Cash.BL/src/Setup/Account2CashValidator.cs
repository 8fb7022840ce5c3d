/*
 * Blocks changes to an Account2Cash that IsAccountUsedInChart reports as used in an intercompany
 * chart. It registers one rule through ValidateInstance.ByForBusinessLogicOnly. The rule reloads
 * the entity by its id and compares three fields against that copy: the account owner, the related
 * company and the currency. Each field that differs adds its own message, so one save can report
 * up to three errors.
 */
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Default validator for Account2Cash 
    /// </summary>
    public class Account2CashValidator : EntityExtenderValidator<Account2Cash, AccountBaseCompany, long>
    {
        public Account2CashValidator()
        {
            ValidateInstance.ByForBusinessLogicOnly((acc, validationContext) =>
                                                    {
                                                        bool valid = true;
                                                        // An account that is not used in a chart skips every
                                                        // comparison and stays valid.
                                                        if (IocContainer.Get<IAccount2CashRepository>().IsAccountUsedInChart(acc.Id))
                                                        {
                                                            // The repository's instance for the same id gives
                                                            // the values that the edited entity is compared
                                                            // against.
                                                            Account2Cash oldValue = IocContainer.Get<IAccount2CashRepository>().Get(acc.Id, EagerLoadingMode.None);
                                                            // Owners are compared by Id rather than by
                                                            // reference, so two instances of the same company
                                                            // count as equal.
                                                            if (acc.Master.AccOwner.Id != oldValue.Master.AccOwner.Id)
                                                            {
                                                                // The message joins two formatted strings with ". ":
                                                                // the "can't be changed" text for Company, then the
                                                                // "is used in" text for Account2Cash and
                                                                // IntercoChart.
                                                                validationContext.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrCantBeChanged, GeneralSetup.BL.SR.Company) +
                                                                    ". " + string.Format(Cult.Inv(), SR.ValidationErrIsUsedIn, SR.Account2Cash, GeneralSetup.BL.SR.IntercoChart));
                                                                // Checking goes on after a failure, so every changed
                                                                // field is reported in the same pass.
                                                                valid = false;
                                                            }
                                                            // The null-conditional Ids make two missing related
                                                            // companies compare equal. Moving from no related
                                                            // company to one, or from one to none, counts as a
                                                            // change.
                                                            if (acc.GetIntercoAccount().RelatedCmp?.Id != oldValue.GetIntercoAccount().RelatedCmp?.Id)
                                                            {
                                                                validationContext.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrCantBeChanged, GeneralSetup.BL.SR.RelatedCmp) +
                                                                    ". " + string.Format(Cult.Inv(), SR.ValidationErrIsUsedIn, SR.Account2Cash, GeneralSetup.BL.SR.IntercoChart));
                                                                valid = false;
                                                            }
                                                            if (acc.Master.Currency.Id != oldValue.Master.Currency.Id)
                                                            {
                                                                validationContext.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrCantBeChanged, GeneralSetup.BL.SR.Currency) +
                                                                    ". " + string.Format(Cult.Inv(), SR.ValidationErrIsUsedIn, SR.Account2Cash, GeneralSetup.BL.SR.IntercoChart));
                                                                valid = false;
                                                            }
                                                        }
                                                        // The result is false if at least one of the three
                                                        // checks added a message.
                                                        return valid;
                                                    });
        }
    }
}
