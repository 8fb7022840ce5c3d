/*
 * Defines a metadata attribute that carries the property paths and expressions describing a
 * currency-converted amount: the source amount and currency, the target currency, an optional
 * dependent amount, the transaction date, the account, the quote parameter and an optional applied
 * rate. Its constructors fill these values in layers, and Process stores the whole attribute in
 * the MVC model metadata under a fixed key so that later code can read it back.
 */
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration
{
    /// <summary>
    /// Attribute to be applied on the main amount that defines the foregin currency to the company with the conversion to base currency
    /// </summary>
    public sealed class CurrencyRateQuotePropertyAttribute : Attribute, IMetadataAttribute
    {
        /// <summary>
        /// Key under which Process stores this instance in ModelMetadata.AdditionalValues; any
        /// reader must look up this same string.
        /// </summary>
        public const string KEY_NAME = "CurrencyRateQuotePropertyAttribute";

        #region Properties
        public PropertyPathInfo MainAmountPath { get; set; }
        public PropertyPathInfo CurrFromPath { get; set; }
        public PropertyPathInfo DependantAmountPath { get; set; }
        public PropertyPathInfo CurrToPath { get; set; }
        public PropertyPathInfo TrxDatePath { get; set; }
        public PropertyPathInfo AccountPath { get; set; }
        /// <summary>
        ///  Path to Quote parameter property
        /// </summary>
        public PropertyPathInfo qpPath { get; set; }
        /// <summary>
        /// Only the ten-argument constructor sets this; the other constructors leave it null.
        /// </summary>
        public PropertyPathInfo AppliedRatePath { get; set; }      
        public LambdaExpression RateDateExpression { get; set; }
        public LambdaExpression IsDebitExpression { get; set; }
        #endregion

        #region INitialize
        /// <summary>
        /// Assigns every property except AppliedRatePath; both public constructors chain to it, and
        /// the descriptor extension calls it directly.
        /// </summary>
        internal CurrencyRateQuotePropertyAttribute(PropertyPathInfo mainAmount, PropertyPathInfo currFromPath, PropertyPathInfo dependantAmount, PropertyPathInfo currToPath, PropertyPathInfo trxDate,PropertyPathInfo account, PropertyPathInfo qp, LambdaExpression rateDate, LambdaExpression isDebit)
        {
            MainAmountPath = mainAmount;
            CurrFromPath = currFromPath;
            DependantAmountPath = dependantAmount;
            CurrToPath = currToPath;
            TrxDatePath = trxDate;
            AccountPath = account;
            qpPath = qp;
            RateDateExpression = rateDate;
            IsDebitExpression = isDebit;
        }

        /// <summary>
        /// Initiate Attribute with Minimum requirement to edit Rate
        /// </summary>
        public CurrencyRateQuotePropertyAttribute(PropertyPathInfo mainAmount, PropertyPathInfo currFromPath, PropertyPathInfo currToPath, PropertyPathInfo trxDate, PropertyPathInfo account, PropertyPathInfo qp, LambdaExpression isDebit)
           : this(mainAmount, currFromPath, null, currToPath, trxDate,account, qp, null, isDebit)
        {

        }

        /// <summary>
        /// Initiate Attribute with all Parameters required to edit AppliedModifiedRate
        /// </summary>
        public CurrencyRateQuotePropertyAttribute(PropertyPathInfo mainAmount, PropertyPathInfo currFromPath, PropertyPathInfo dependantAmount, PropertyPathInfo currToPath, PropertyPathInfo trxDate, PropertyPathInfo account, PropertyPathInfo qp, PropertyPathInfo appliedRate, LambdaExpression rateDate, LambdaExpression isDebit)
            : this(mainAmount, currFromPath, dependantAmount, currToPath, trxDate, account, qp, rateDate, isDebit)
        {
            // The chained constructor has already assigned the other nine values, so this is the
            // only one left for the full form.
            AppliedRatePath = appliedRate;
        }
        #endregion

        public void Process(ModelMetadata metadata)
        {
            // Fails fast with the parameter name instead of letting the dictionary access throw a
            // NullReferenceException.
            if (metadata == null)
            {
                throw new ArgumentNullException("metadata");
            }

            // AdditionalValues is a dictionary, so Add throws if the key is already present.
            // Process must therefore run at most once per metadata instance, and a second currency
            // quote attribute on the same property would fail here.
            metadata.AdditionalValues.Add(KEY_NAME, this);
        }
    }
}
