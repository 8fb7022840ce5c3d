/*
 * Validates a financial line view model's four detail sets when it is checked for presentation:
 * global limits, transaction type details, company details and counterparty details. A single
 * closure, registered in the constructor, runs each set through a local function. That function
 * adds one message to the validation context for each failed rule and returns false if any rule
 * failed. No rule stops the walk, so one detail can add up to four messages.
 */
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.Models.Validation;
using System.Collections.Generic;
using MiroLin.BL.Validation;
using NHibernate.Validator.Engine;
using RALRENEX.BL.Setup;

namespace RALRENEX.Web.Models.CreditLines
{
    /// <summary>
    /// Financial line view model validation class
    /// </summary>
    /// <typeparam name="TFinLineVM">IFinLineVM type</typeparam>
    /// <typeparam name="TDetailVM"> FinLineDetailVM</typeparam>
    public class BaseFinLineVMValidator<TFinLineVM, TDetailVM> : ValidationDefEx<TFinLineVM>
        where TFinLineVM : BaseFinancialLine, IFinLineVM<TDetailVM>
        where TDetailVM : IFinLineDetail
    {
        /// <summary>The constructor</summary>
        public BaseFinLineVMValidator()
        {
            // The lambda gets the view model and the context; messages go to the context, while
            // the returned flag reports the overall result.
            VMvalidation.ByForPresentationOnly<TFinLineVM>(ValidateInstance, (finLineVM, validationContext) =>
            {
                // The local function below captures this flag and clears it on any failure, so an
                // instance whose four sets are all empty passes.
                var isValid = true;
                ValidateDetailModels(finLineVM.GlobalLimits, MiroLin.BL.BasePropertyHelper.GetPropertyName<TFinLineVM>(fl => fl.GlobalLimits), RALRENEX.BL.SR.GlobalLimit, FinLineDetailType.GlobalLimit);
                ValidateDetailModels(finLineVM.TrnTypeDetails, MiroLin.BL.BasePropertyHelper.GetPropertyName<TFinLineVM>(fl => fl.TrnTypeDetails), SR.TransactionTypeDetails, FinLineDetailType.TrnType);
                ValidateDetailModels(finLineVM.CompanyDetails, MiroLin.BL.BasePropertyHelper.GetPropertyName<TFinLineVM>(fl => fl.CompanyDetails), SR.CompanyDetails, FinLineDetailType.Company);
                ValidateDetailModels(finLineVM.CounterpartyDetails, MiroLin.BL.BasePropertyHelper.GetPropertyName<TFinLineVM>(fl => fl.CounterpartyDetails), SR.CounterpartyDetails, FinLineDetailType.Counterparty);

                return isValid;

                // C# allows a local function to be declared after the return. propName builds the
                // error key and detailsName fills in the mandatory-field message.
                void ValidateDetailModels(ISet<TDetailVM> details, string propName, string detailsName, FinLineDetailType detailType)
                {
                    foreach (var model in details)
                    {
                        // Which entity must be present depends on the set: company details need a
                        // company, counterparty details a counterparty, and transaction type
                        // details a type. Global limits have no entity check.
                        if ((detailType == FinLineDetailType.Company && model.Company is null) ||
                            (detailType == FinLineDetailType.Counterparty && model.Counterparty is null) ||
                            (detailType == FinLineDetailType.TrnType && model.TrnType is null))
                        {
                            isValid = false;
                            validationContext.AddInvalid(
                                string.Format(LocalizationHelper.CurrentUserCultureInfo,
                                    RALRENEX.BL.SR.ErrorEntityCodeIsRequiredInFinLineDetails,
                                    detailType.GetEnumElementCaption()), propName + "[]");
                        }

                        // Field errors use index 0 in the key for every item, while the entity
                        // error above uses an empty index.
                        if (model.Currency is null)
                        {
                            isValid = false;
                            validationContext.AddInvalid(
                                string.Format(Cult.Inv(), MiroLin.Tech.BL.SR.FieldOfEntityIsMandatoryError, RALRENEX.BL.SR.Currency, detailsName),
                                propName + "[0]." + MiroLin.BL.BasePropertyHelper.GetPropertyName<TDetailVM>(d => d.Currency));
                        }
                        // Zero fails as well as negatives, so an amount of 0 adds a
                        // greater-than-zero message; the applied rate below follows the same rule.
                        if (model.Amount <= 0)
                        {
                            isValid = false;
                            validationContext.AddInvalid(string.Format(RALRENEX.BL.SR.MustBeGreaterThanZero, RALRENEX.BL.SR.Amount),
                                propName + "[0]." + MiroLin.BL.BasePropertyHelper.GetPropertyName<TDetailVM>(d => d.Amount));
                        }
                        if (model.AppliedRate <= 0)
                        {
                            isValid = false;
                            validationContext.AddInvalid(string.Format(RALRENEX.BL.SR.MustBeGreaterThanZero, RALRENEX.BL.SR.AppliedRate),
                                propName + "[0]." + MiroLin.BL.BasePropertyHelper.GetPropertyName<TDetailVM>(d => d.AppliedRate));
                        }
                    }
                }
            });
        }
    }
}
