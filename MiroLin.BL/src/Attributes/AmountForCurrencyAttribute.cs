using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MiroLin.BL.Attributes
{

    /// <summary>
    ///     The amount-for-currency attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AmountForCurrencyAttribute : Attribute, IStructExportMetadataProvider, IStructExportFormatProvider
    {
        /// <summary>
        /// Format name that asks for amounts to be exported with their currency's number of
        /// decimals.
        /// </summary>
        public const string UNIVERSAL_CURRENCY_SIGN = "BY_CURRENCY";

        /// <summary>
        ///     Initializes a new instance of the <see cref="AmountForCurrencyAttribute" /> class.
        /// </summary>
        private AmountForCurrencyAttribute()
        {
        }

        /// <summary>
        ///     Gets the currency property name.
        /// </summary>
        public string CurrencyPropertyName { get; }

        /// <summary>
        /// The only format this attribute offers.
        /// </summary>
        public IEnumerable<string> Formats
        {
            get
            {
                yield return UNIVERSAL_CURRENCY_SIGN;
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="AmountForCurrencyAttribute" /> class.
        /// </summary>
        /// <param name="currencyPropertyName">
        ///     Property Name of connected currency property
        /// </param>
        public AmountForCurrencyAttribute(string currencyPropertyName)
        {
            CurrencyPropertyName = currencyPropertyName;
        }

        /// <summary>
        /// Yields metadata only when the format is BY_CURRENCY or structDecimalNumbers is 254; any
        /// other combination yields nothing.
        /// </summary>
        public IEnumerable<PropertyMetadata> GetMetadata(object sourceEntity, string formatSelected, byte structDecimalNumbers)
        {
            if(formatSelected != UNIVERSAL_CURRENCY_SIGN && structDecimalNumbers != 254)
            {
                yield break;
            }

            // Reads the named currency property of sourceEntity by reflection. A missing property,
            // a value that is not ICurrency or a null entity gives a null DecimalsNumber rather
            // than an error. For example, a currency with DecimalsNumber 2 yields
            // ("DecimalsNumber", 2).
            yield return (PropertyMetadata)("DecimalsNumber", (sourceEntity?.GetType()?.GetProperty(CurrencyPropertyName)?.GetValue(sourceEntity) as ICurrency)?.DecimalsNumber);
        }

        /// <summary>
        /// Check if decorated with <see cref="AmountForCurrencyAttribute"/>
        /// </summary>
        /// <returns>
        /// True if <paramref name="pInfo"/> decorated with <see cref="AmountForCurrencyAttribute"/>, else False
        /// </returns>
        public static bool IsAmountForCurrency(PropertyPathInfo pInfo)
        {
            // Resolves the property without throwing, so an unresolvable path counts as not
            // decorated.
            return pInfo?.TryGetPropInfo()?.GetCustomAttributes().OfType<AmountForCurrencyAttribute>().Any() == true;
        }
    }
}
