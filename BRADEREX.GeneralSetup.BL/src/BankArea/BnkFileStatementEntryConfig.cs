/*
 * Configures four calculated columns for a view of bank statement entries: a multi-row column of
 * extra fields and detail values, plus formatted amounts for the entry itself, its charges and its
 * interest. The constructor builds every column up front, and callers reach them through
 * AllConfigs and GetCustomDisplaySettingsForCalcProperties. The three detail-based columns work in
 * two phases. A pre-fill action loads the detail rows for all entry ids in entryData with one
 * repository query and stores a list of strings per entry id in DetailsFieldData.Details. The
 * column's compute lambda later looks up its own entry's list by id. Charges and interest store
 * "PropertyName:value" pairs that the compute lambdas parse back into an amount, a currency and a
 * credit indicator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Modularity;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// Column set for BnkFileStatementEntry keyed by long ids, with DetailsFieldData as the shared
    /// per-fill data that pre-fill actions write and compute lambdas read.
    /// </summary>
    public class BnkFileStatementEntryConfig : BaseCalcFieldsConfig<BnkFileStatementEntry, long, DetailsFieldData>
    {
        /// <summary>
        /// Cache for AllConfigs, filled on first read.
        /// </summary>
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;
        /// <summary>
        /// Cache for GetCustomDisplaySettingsForCalcProperties, filled on first call.
        /// </summary>
        private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;

        /// <summary>
        /// Resolved from the container when the instance is created, before the constructor body
        /// runs, and used by all three amount lambdas.
        /// </summary>
        private readonly IDefaultDirectionConverter _converter = IocContainer.Get<IDefaultDirectionConverter>();

        /// <summary>
        /// Each of these four properties is assigned once in InitFields; the private setters keep
        /// callers from replacing a column.
        /// </summary>
        public IEntityViewColumnConfig OtherFields { get; private set; }
        public IEntityViewColumnConfig FormattedAmount { get; private set; }
        public IEntityViewColumnConfig ChargesAmount { get; private set; }
        public IEntityViewColumnConfig InterestAmount { get; private set; }

        /// <summary>
        /// The columns must exist before AllConfigs or the display settings are read, because both
        /// dereference these properties.
        /// </summary>
        public BnkFileStatementEntryConfig()
        {
            InitFields();
        }

        private void InitFields()
        {
            // The pre-fill fills Details with localized detail lines for each entry; the row
            // lambda in GetMultiRowConfig then appends the entry's own fields to the same list.
            OtherFields = GetMultiRowConfig(nameof(OtherFields), SR.OtherFields)
                .SetPreFillAction((detailData, entryData, _) =>
                    ExecOncePerFlag(1, detailData, () =>
                    {
                        // Unboxing with (long) requires p[0] to hold a boxed long; any other boxed
                        // numeric type throws InvalidCastException.
                        var ids = entryData.Select(p => (long)p[0]).ToList();

                        // A single query fetches the detail rows for every id on the page, and the
                        // loop below splits them per entry in memory.
                        var detailRows = IocContainer.Get<IRepository<BnkFileStatementEntryDetails, long>>().Queryable
                            .Where(x => ids.Contains(x.Owner.Id))
                            .ToList();

                        // Every entry has at least one detail row (BnkFileStatementEntryValidator),
                        // so none means the page has no entry and there is nothing to fill.
                        if (detailRows.Count == 0)
                            return;

                        // The dictionary is rebuilt from scratch on each pre-fill, and each id
                        // gets exactly one key; a duplicate id in entryData would make Add throw.
                        detailData.Details = new Dictionary<long, List<string>>();
                        // An id with no detail rows still gets a key, mapped to the empty list
                        // returned by GetDetailValuesToDisplay.
                        foreach (var entryId in ids)
                        {
                            // Filters the full detail list once per id, so the work grows with
                            // entries times detail rows.
                            var result = GetDetailValuesToDisplay(detailRows.Where(d => d.Owner.Id == entryId).ToList());
                            detailData.Details.Add(entryId, result);
                        }
                    }));

            // Reads three entity properties directly, so it needs no pre-fill and no
            // DetailsFieldData; of the four columns only this one calls SetIsSortable.
            FormattedAmount = CalculatedColumnConfig<BnkFileStatementEntry, long, object>.Create(
                    new[]
                    {
                        new SubPropertyConfig<BnkFileStatementEntry>(entity => entity.Amount, false),
                        new SubPropertyConfig<BnkFileStatementEntry>(entity => entity.CreditIndicator, false),
                        new SubPropertyConfig<BnkFileStatementEntry>(entity => entity.Currency, false)
                    },
                    (p, _) =>
                    {
                        // The indexes of p follow the SubPropertyConfig array above: 0 is Amount,
                        // 1 is CreditIndicator and 2 is the Currency code.
                        var amount = (decimal?)p[0];
                        // With no currency the converter gets a null id and a null number of
                        // decimals.
                        var currency = (string)p[2] != null
                            ? IocContainer.Get<IRepository<Currency, string>>().Get((string)p[2], EagerLoadingMode.None)
                            : null;
                        // A null CreditIndicator is treated as false, so the amount shows as
                        // positive.
                        var isPositive = !((bool?)p[1]).GetValueOrDefault();
                        // The currency's Id and DecimalsNumber are passed through to the
                        // converter, whose result becomes the cell value; the column is declared
                        // as typeof(string).
                        return _converter.GetFormattedAmountWithDirectionSymbolJSON(
                            amount,
                            isPositive,
                            currency?.Id,
                            currency?.DecimalsNumber);
                    }, nameof(FormattedAmount), SR.Amount, typeof(string), null, null, null, 0, false, false, 0)
                .SetIsSortable();

            // Keyed only by the entry Id; all amount data comes from the "Name:value" list that
            // this column's pre-fill stores under that id.
            ChargesAmount = CalculatedColumnConfig<BnkFileStatementEntry, long, DetailsFieldData>.Create(
                SubPropertyConfig<BnkFileStatementEntry>.Single(e => e.Id, false),
                (p, data) =>
                {
                    // TryGetValue leaves the list null when the entry has no detail rows, so every
                    // lookup below is null-conditional and the column falls back to a null amount.
                    data.Details.TryGetValue((long)p[0], out List<string> valuesToDispay);

                    // Entries in the list have the form "PropertyName:value" as built by
                    // GetDetailValuesByNames, so element 1 after splitting on ':' is the value. A
                    // value that itself contains ':' is cut at its first colon.
                    var chargesAmount = valuesToDispay?.Find(x => x.StartsWith(_chargesAmountFormatted.Amount + _separator[0], StringComparison.Ordinal))?.Split(_separator)[1];
                    // The same prefix lookup reads the credit indicator, as text such as "True"
                    // from formatting the detail property.
                    var chargesCreditIndicator = valuesToDispay?.Find(x => x.StartsWith(_chargesAmountFormatted.CreditIndicator + _separator[0], StringComparison.Ordinal))?.Split(_separator)[1];
                    // Here the prefix is "ChargesAmountCurrency:". Because the amount lookup above
                    // also appends ':', "ChargesAmount:" cannot match the entry
                    // "ChargesAmountCurrency:EUR".
                    var chargesCurrency = valuesToDispay?.Find(x => x.StartsWith(_chargesAmountFormatted.Currency + _separator[0], StringComparison.Ordinal))?.Split(_separator)[1];

                    // An unset currency skips the repository call and passes null id and decimals
                    // to the converter, the same as FormattedAmount.
                    var currency = chargesCurrency != null
                        ? IocContainer.Get<IRepository<Currency, string>>().Get(chargesCurrency, EagerLoadingMode.None)
                        : null;
                    // A missing credit indicator counts as positive; a stored "True" flips the
                    // sign, matching how CreditIndicator is read for the main amount.
                    var isPositive = chargesCreditIndicator == null || !bool.Parse(chargesCreditIndicator);

                    // Example: "ChargesAmount:12.50", "ChargesAmountCurrency:EUR" and
                    // "ChargesCreditIndicator:True" give 12.50, a EUR lookup and isPositive false.
                    decimal? chargesAmountDeserialized = null;
                    // decimal.Parse uses the current culture, as did the string interpolation that
                    // wrote the value, so the value round-trips when both run under the same
                    // culture.
                    if (chargesAmount != null)
                        chargesAmountDeserialized = decimal.Parse(chargesAmount);

                    return _converter.GetFormattedAmountWithDirectionSymbolJSON(
                        chargesAmountDeserialized,
                        isPositive,
                        currency?.Id,
                        currency?.DecimalsNumber);
                },
                nameof(ChargesAmount),
                SR.ChargesAmount,
                null, null, null, null, 0, false, false, 0).SetPreFillAction((detailData, entryData, _) =>
                    ExecOncePerFlag(2, detailData, () =>
                    {
                        // Ids are parsed from their text form with the invariant culture here,
                        // while OtherFields casts p[0] straight to long.
                        var ids = entryData.Select(p => long.Parse(p[0].ToString(), CultureInfo.InvariantCulture)).ToList();

                        // Same single-query load as the OtherFields pre-fill, but each entry's
                        // list holds only the three charges properties.
                        var detailRows = IocContainer.Get<IRepository<BnkFileStatementEntryDetails, long>>().Queryable
                            .Where(x => ids.Contains(x.Owner.Id))
                            .ToList();

                        // Returning here leaves Details as it was before this pre-fill.
                        if (detailRows.Count == 0)
                            return;

                        // A fresh dictionary per pre-fill; a repeated id in entryData would make
                        // Add throw.
                        detailData.Details = new Dictionary<long, List<string>>();
                        foreach (var entryId in ids)
                        {

                            // Passes only the charges property names, so every list holds at most
                            // three "Name:value" entries.
                            var result = GetDetailValuesByNames(
                                detailRows
                                    .Where(d => d.Owner.Id == entryId)
                                    .ToList(),
                                _chargesAmountFormatted);
                            // The list is empty when the entry has no detail rows, or when its
                            // first detail row has all three charges properties null.
                            detailData.Details.Add(entryId, result);
                        }
                    }));

            // Mirrors ChargesAmount but reads the interest property names from
            // _interestAmountFormatted.
            InterestAmount = CalculatedColumnConfig<BnkFileStatementEntry, long, DetailsFieldData>.Create(
                    SubPropertyConfig<BnkFileStatementEntry>.Single(e => e.Id, false),
                    (p, data) =>
                    {
                        // A missing id leaves valuesToDispay null, and the null-conditional
                        // lookups below then yield a null amount.
                        data.Details.TryGetValue((long)p[0], out List<string> valuesToDispay);

                        // As with charges, the ':' in the prefix keeps "InterestAmount:" from
                        // matching "InterestAmountCurrency:...".
                        var interestAmount = valuesToDispay?.Find(x => x.StartsWith(_interestAmountFormatted.Amount + _separator[0], StringComparison.Ordinal))?.Split(_separator)[1];
                        var interestCreditIndicator = valuesToDispay?.Find(x => x.StartsWith(_interestAmountFormatted.CreditIndicator + _separator[0], StringComparison.Ordinal))?.Split(_separator)[1];
                        var interestCurrency = valuesToDispay?.Find(x => x.StartsWith(_interestAmountFormatted.Currency + _separator[0], StringComparison.Ordinal))?.Split(_separator)[1];

                        var currency = interestCurrency != null
                            ? IocContainer.Get<IRepository<Currency, string>>().Get(interestCurrency, EagerLoadingMode.None)
                            : null;
                        // No stored indicator counts as positive; a stored "True" makes the amount
                        // show as a debit.
                        var isPositive = interestCreditIndicator == null || !bool.Parse(interestCreditIndicator);

                        // Stays null when the first detail row has no interest amount; the
                        // converter receives null in that case.
                        decimal? interestAmountDeserialized = null;
                        if (interestAmount != null)
                            interestAmountDeserialized = decimal.Parse(interestAmount);

                        return _converter.GetFormattedAmountWithDirectionSymbolJSON(
                            interestAmountDeserialized,
                            isPositive,
                            currency?.Id,
                            currency?.DecimalsNumber);
                    },
                    nameof(InterestAmount),
                    SR.InterestAmount,
                    null, null, null, null, 0, false, false, 0).SetPreFillAction((detailData, entryData, _) =>
                    ExecOncePerFlag(3, detailData, () =>
                    {
                        // Parses the text form of p[0], so any id type whose ToString gives digits
                        // is accepted.
                        var ids = entryData.Select(p => long.Parse(p[0].ToString(), CultureInfo.InvariantCulture)).ToList();

                        var detailRows = IocContainer.Get<IRepository<BnkFileStatementEntryDetails, long>>().Queryable
                            .Where(x => ids.Contains(x.Owner.Id))
                            .ToList();

                        if (detailRows.Count == 0)
                            return;

                        // Built from the same detail query pattern as the charges pre-fill, with
                        // the flag number 3 passed to ExecOncePerFlag instead of 2.
                        detailData.Details = new Dictionary<long, List<string>>();
                        foreach (var entryId in ids)
                        {

                            // Passes _interestAmountFormatted, so only the three interest
                            // properties are kept.
                            var result = GetDetailValuesByNames(
                                detailRows
                                    .Where(d => d.Owner.Id == entryId)
                                    .ToList(),
                                _interestAmountFormatted);
                            detailData.Details.Add(entryId, result);
                        }
                    }));
        }

        /// <summary>
        /// Splits the "Name:value" pairs built by GetDetailValuesByNames.
        /// </summary>
        private static readonly char[] _separator = { ':' };

        /// <summary>
        /// Turns an entry's detail rows into "Caption: value" display lines for the OtherFields
        /// column; captions are localized, unlike the raw names used by GetDetailValuesByNames.
        /// </summary>
        private static List<string> GetDetailValuesToDisplay(IList<BnkFileStatementEntryDetails> details)
        {
            // Holds the Type itself, which the reflection calls and the caption lookup below both
            // take.
            var propertiesInfo = typeof(BnkFileStatementEntryDetails);
            // Every public property except Id and Owner is shown; GetProperties guarantees no
            // order, so the lines follow whatever order reflection returns.
            var values = propertiesInfo.GetProperties().Where(p => p.Name !=nameof(BnkFileStatementEntryDetails.Id) &&
                                                                   p.Name !=nameof(BnkFileStatementEntryDetails.Owner));
            // An entry with no detail rows gets an empty list rather than null, so the OtherFields
            // row builder can still append to it.
            if (details.Count == 0)
                return new List<string>();

            var result = new List<string>();
            // Each remaining property adds at most one line, whatever the number of rows.
            foreach (var prop in values)
            {
                // The caption comes from the entity type, the property type and the property name,
                // not from the raw name.
                string propertyCaption = LocalizationHelper.GetLocalizedPropertyCaptionIncludeExtenderInfo(propertiesInfo, prop.PropertyType, prop.Name);

                // A single detail row lists only its non-null properties; several rows list every
                // property, joining one value per row with ", " so the positions line up across
                // rows, nulls included.
                if (details.Count == 1)
                {
                    // With exactly one row, FirstOrDefault returns that row, so it is never null
                    // here.
                    var propToDisplay = details.FirstOrDefault();

                    // GetValue runs twice, once for the null test and once for the text.
                    if (prop.GetValue(propToDisplay) != null)
                        result.Add($"{propertyCaption}: {prop.GetValue(propToDisplay)}");
                }

                if (details.Count > 1)
                {
                    // Example: two rows with 5 and null give "<caption>: 5, ", because string.Join
                    // writes a null element as an empty string.
                    result.Add(propertyCaption + ": " + string.Join(", ", details.Select(d => prop.GetValue(d))));
                }
            }

            return result;
        }

        /// <summary>
        /// Builds "Name:value" pairs, with no space after the colon, for the three property names
        /// in col; the compute lambdas find entries by these raw names.
        /// </summary>
        private static List<string> GetDetailValuesByNames(IList<BnkFileStatementEntryDetails> details, FormattedAmountCol col)
        {
            // The Id and Owner exclusions only matter if col names one of them; otherwise the name
            // match alone decides which properties are kept.
            var values = typeof(BnkFileStatementEntryDetails).GetProperties().Where(p => p.Name != nameof(BnkFileStatementEntryDetails.Id) &&
                                                                                         p.Name != nameof(BnkFileStatementEntryDetails.Owner) && 
                                                                                              (col.Amount == p.Name || col.CreditIndicator == p.Name || col.Currency == p.Name));
            if (details.Count == 0)
                return new List<string>();

            var result = new List<string>();
            // At most three properties pass the filter, so the list has at most three entries.
            foreach (var prop in values)
            {
                // Only the first detail row of an entry is used here, so with several detail rows
                // the charges or interest of the others are not shown.
                var propToDisplay = details.FirstOrDefault();

                // The value is written with its default string form under the current culture, for
                // example "12.50" for a decimal and "True" for a bool.
                if (prop.GetValue(propToDisplay) != null)
                    result.Add($"{prop.Name}:{prop.GetValue(propToDisplay)}");
            }

            return result;
        }
        /// <summary>
        /// Names of entry properties looked up as detail property names; the detail type must have
        /// properties with these same names or nothing is found.
        /// </summary>
        private static readonly FormattedAmountCol _chargesAmountFormatted = new FormattedAmountCol()
        {
            Amount = nameof(BnkFileStatementEntryDetails.ChargesAmount),
            Currency = nameof(BnkFileStatementEntryDetails.ChargesAmountCurrency),
            CreditIndicator = nameof(BnkFileStatementEntryDetails.ChargesCreditIndicator)
        };

        /// <summary>
        /// The interest counterpart of _chargesAmountFormatted, with the same requirement that
        /// these names exist on the detail type.
        /// </summary>
        private static readonly FormattedAmountCol _interestAmountFormatted = new FormattedAmountCol()
        {
            Amount = nameof(BnkFileStatementEntryDetails.InterestAmount),
            Currency = nameof(BnkFileStatementEntryDetails.InterestAmountCurrency),
            CreditIndicator = nameof(BnkFileStatementEntryDetails.InterestCreditIndicator)
        };

        /// <summary>
        /// Holds the three property names that make up one formatted amount: the value, its
        /// currency and its debit/credit flag.
        /// </summary>
        private sealed class FormattedAmountCol
        {
            /// <summary>
            /// These hold property names rather than values; each is used as the prefix of a
            /// "Name:value" entry.
            /// </summary>
            public string Amount { get; set; }
            public string Currency { get; set; }
            public string CreditIndicator { get; set; }
        }

        /// <summary>
        /// Builds the multi-row column that shows the detail values together with the entry's own
        /// extra fields as one JSON array.
        /// </summary>
        private static CalculatedColumnConfig<BnkFileStatementEntry, long, DetailsFieldData> GetMultiRowConfig(string propertyName, string caption, int aggregate = 0, bool isRow = false, bool isFrozen = false)
        {
            // Wraps a calculated column over the listed entity expressions in the multi-row view
            // type; aggregate, isRow and isFrozen are passed straight through.
            return new CalculatedColumnConfig<BnkFileStatementEntry, long, DetailsFieldData>(
                    EntityViewParameters.GetNewCalcColumn<BnkFileStatementEntry, long>(
                        new Expression<Func<BnkFileStatementEntry, object>>[]
                        {
                            e => e.Id,
                            e => e.Subjecttofees,
                            e => e.BankTransactionFamilyCode,
                            e => e.BankTransactionSubFamilyCode,
                            e => e.AdditionalTransactionInfo,
                            e => e.PaymentInformationId,
                            e => e.NumberOfTransactions,
                            e => e.AccountServicerReference2,
                            e => e.AdditionalInformation1,
                            e => e.AdditionalInformation2,
                            e => e.AdditionalInformation3,
                            e => e.AdditionalInformation4,
                            e => e.AdditionalInformation5,
                            e => e.AdditionalInformation6
                        },
                        (p, data) =>
                        {
                            // Null fields become empty strings before JSON escaping, so the
                            // IsNullOrEmpty checks below drop both null and empty values.
                            var subjecttofees = EntityViewParameters.GetJsonString(p[1] as string ?? "");
                            // Each field goes through the same null-to-empty and GetJsonString
                            // step, in the index order of the expression array.
                            var bankTransactionFamilyCode = EntityViewParameters.GetJsonString(p[2] as string ?? "");
                            var bankTransactionSubFamilyCode = EntityViewParameters.GetJsonString(p[3] as string ?? "");
                            var additionalTransactionInfo = EntityViewParameters.GetJsonString(p[4] as string ?? "");
                            var paymentInformationId = EntityViewParameters.GetJsonString(p[5] as string ?? "");
                            var numberOfTransactions = EntityViewParameters.GetJsonString(p[6] as string ?? "");
                            var accountServicerReference2 = EntityViewParameters.GetJsonString(p[7] as string ?? "");
                            var additionalInformation1 = EntityViewParameters.GetJsonString(p[8] as string ?? "");
                            var additionalInformation2 = EntityViewParameters.GetJsonString(p[9] as string ?? "");
                            var additionalInformation3 = EntityViewParameters.GetJsonString(p[10] as string ?? "");
                            var additionalInformation4 = EntityViewParameters.GetJsonString(p[11] as string ?? "");
                            var additionalInformation5 = EntityViewParameters.GetJsonString(p[12] as string ?? "");
                            var additionalInformation6 = EntityViewParameters.GetJsonString(p[13] as string ?? "");

                            // Index 0 is e => e.Id in the expression array above; the indexes of p
                            // follow that array's order.
                            var id = (long)p[0];

                            ((DetailsFieldData)data).Details.TryGetValue(id, out List<string> result);
                            // Each field is added only when it is non-empty, labelled with its SR
                            // text, in the fixed order of these checks.
                            if (!string.IsNullOrEmpty(subjecttofees))
                                result.Add(SR.Subjecttofees + ": " + subjecttofees);
                            if (!string.IsNullOrEmpty(bankTransactionFamilyCode))
                                result.Add(SR.BankTransactionFamilyCode + ": " + bankTransactionFamilyCode);
                            if (!string.IsNullOrEmpty(bankTransactionSubFamilyCode))
                                result.Add(SR.BankTransactionSubFamilyCode + ": " + bankTransactionSubFamilyCode);
                            if (!string.IsNullOrEmpty(additionalTransactionInfo))
                                result.Add(SR.AdditionalTransactionInfo + ": " + additionalTransactionInfo);
                            if (!string.IsNullOrEmpty(paymentInformationId))
                                result.Add(SR.PaymentInformationId + ": " + paymentInformationId);
                            if (!string.IsNullOrEmpty(numberOfTransactions))
                                result.Add(SR.NumberOfTransactions + ": " + numberOfTransactions);
                            if (!string.IsNullOrEmpty(accountServicerReference2))
                                result.Add(SR.AccountServicerReference2 + ": " + accountServicerReference2);
                            if (!string.IsNullOrEmpty(additionalInformation1))
                                result.Add(SR.AdditionalInformation1 + ": " + additionalInformation1);
                            if (!string.IsNullOrEmpty(additionalInformation2))
                                result.Add(SR.AdditionalInformation2 + ": " + additionalInformation2);
                            if (!string.IsNullOrEmpty(additionalInformation3))
                                result.Add(SR.AdditionalInformation3 + ": " + additionalInformation3);
                            if (!string.IsNullOrEmpty(additionalInformation4))
                                result.Add(SR.AdditionalInformation4 + ": " + additionalInformation4);
                            if (!string.IsNullOrEmpty(additionalInformation5))
                                result.Add(SR.AdditionalInformation5 + ": " + additionalInformation5);
                            if (!string.IsNullOrEmpty(additionalInformation6))
                                result.Add(SR.AdditionalInformation6 + ": " + additionalInformation6);

                            // The list now holds the detail lines first and then the entry's own
                            // fields, and the JSON array of it is the cell value.
                            return EntityViewParameters.GetJsonArrayValue(result);
                        },
                        propertyName,
                        caption,
                        " ",
                        null,
                        null,
                        null,
                        aggregate,
                        isRow,
                        isFrozen,
                        0,
                        null),
                    CustomCalcColumnViewType.MultiRowColumn);
        }

        /// <summary>
        /// Built lazily once and cached; the order sets the column order.
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs
        {
            get
            {
                // The list order sets the column order: other fields first, then the entry amount,
                // charges and interest.
                return _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>
                {
                    OtherFields,
                    FormattedAmount,
                    ChargesAmount,
                    InterestAmount
                });
            }
        }

        /// <summary>
        /// All three amount columns use the formatted decimal display; the dictionary is cached
        /// after the first call.
        /// </summary>
        public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
        {
            // OtherFields gets no entry here; the three amount columns are keyed by their column's
            // PropertyPathInfo.
            return _customCssForCalcProperties
                   ?? (_customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
                   {
                       [FormattedAmount.Column.GetPropertyPathInfo()] = EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings,
                       [ChargesAmount.Column.GetPropertyPathInfo()] = EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings,
                       [InterestAmount.Column.GetPropertyPathInfo()] = EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings
                   });
        }
    }
}
