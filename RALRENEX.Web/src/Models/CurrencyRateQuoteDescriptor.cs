/*
 * Extension methods that give a property descriptor a custom data type name and attach a
 * CurrencyRateQuotePropertyAttribute. The attribute is built from property paths for amounts,
 * currencies, transaction date, account, quote and applied rate, plus an expression that decides
 * debit. The three variants differ only in the type name and in which paths and expressions reach
 * the attribute.
 */
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using System.Linq.Expressions;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;


namespace RALRENEX.Web.Models
{
    internal static class CurrencyRateQuoteDescriptor
    {
        /// <summary>
        /// Passes null as the rate-date expression. Apart from the custom type name, this is its
        /// only difference from SetCurrencyRateQuoteChCurrProperty.
        /// </summary>
        internal static PropertyMetadataDescriptor SetCurrencyRateQuoteFinLineProperty(
          this PropertyMetadataDescriptor propertyDescriptor,
          PropertyPathInfo mainAmountPath,
          PropertyPathInfo currFrom,
          PropertyPathInfo dependantAmountPath,
          PropertyPathInfo currTo,
          PropertyPathInfo trxDatePath,
          PropertyPathInfo accountPath,
          PropertyPathInfo qpPath,
          PropertyPathInfo appliedRatePath,
          LambdaExpression isDebitExpression)
        {
            propertyDescriptor.SetCustomDataType("CurrencyRateQuoteFinLine", CustomType.None).
               AddAttribute(new CurrencyRateQuotePropertyAttribute(mainAmountPath, currFrom, dependantAmountPath, currTo, trxDatePath, accountPath, qpPath,appliedRatePath, null, isDebitExpression));

            // Returns the original descriptor rather than the result of the chained calls, so
            // callers can keep configuring the same descriptor.
            return propertyDescriptor;
        }



        internal static PropertyMetadataDescriptor SetCurrencyRateQuoteChCurrProperty(
         this PropertyMetadataDescriptor propertyDescriptor,
         PropertyPathInfo mainAmountPath,
         PropertyPathInfo currFrom,
         PropertyPathInfo dependantAmountPath,
         PropertyPathInfo currTo,
         PropertyPathInfo trxDatePath,
         PropertyPathInfo accountPath,
         PropertyPathInfo qpPath,
         PropertyPathInfo appliedRatePath,
         LambdaExpression rateDateExpression,
         LambdaExpression isDebitExpression)
        {
            // Forwards the caller's rateDateExpression where the fin-line variant passes null.
            propertyDescriptor.SetCustomDataType("CurrencyRateQuoteChangeCurrency", CustomType.None).
               AddAttribute(new CurrencyRateQuotePropertyAttribute(mainAmountPath, currFrom, dependantAmountPath, currTo, trxDatePath, accountPath, qpPath, appliedRatePath, rateDateExpression, isDebitExpression));

            return propertyDescriptor;
        }

        internal static PropertyMetadataDescriptor SetCurrencyRateQuoteByAccountsProperty(
         this PropertyMetadataDescriptor propertyDescriptor,
         PropertyPathInfo mainAmountPath,
         PropertyPathInfo currFrom,
         PropertyPathInfo currTo,
         PropertyPathInfo trxDatePath,
         PropertyPathInfo accountPath,
         PropertyPathInfo qpPath,
         LambdaExpression isDebitExpression)
        {
            // Uses the shorter attribute constructor, which takes no dependant amount path,
            // applied-rate path or rate-date expression.
            propertyDescriptor.SetCustomDataType("CurrencyRateQuoteByAccounts", CustomType.None).
               AddAttribute(new CurrencyRateQuotePropertyAttribute(mainAmountPath, currFrom, currTo, trxDatePath, accountPath, qpPath, isDebitExpression));

            return propertyDescriptor;
        }
    }
}
