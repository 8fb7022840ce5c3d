/*
 * Adds a chainable extension on PropertyMetadataDescriptor that marks a property as the
 * "CurrencyRateQuote" component data type. It also attaches a CurrencyRateQuotePropertyAttribute
 * built from the given paths and expressions.
 */
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;


namespace BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration
{
    internal static class CurrencyRateQuoteDescriptor
    {
        /// <summary>
        /// Passes its arguments straight to the internal attribute constructor, so the attribute's
        /// AppliedRatePath stays null. It returns the same descriptor so further configuration
        /// calls can be chained.
        /// </summary>
        internal static PropertyMetadataDescriptor SetCurrencyRateQuoteProperty(this PropertyMetadataDescriptor propertyDescriptor, PropertyPathInfo mainAmountPath, PropertyPathInfo currFrom, PropertyPathInfo dependantAmountPath, PropertyPathInfo currTo, PropertyPathInfo trxDatePath, PropertyPathInfo accountPath, PropertyPathInfo qpPath,  LambdaExpression rateDateExpression, LambdaExpression isDebitExpression)
        {
            propertyDescriptor.SetCustomDataType("CurrencyRateQuote", CustomType.Component)
               .AddAttribute(new CurrencyRateQuotePropertyAttribute(mainAmountPath, currFrom, dependantAmountPath, currTo, trxDatePath,accountPath, qpPath,rateDateExpression, isDebitExpression));
            return propertyDescriptor;
        }
    }
}
