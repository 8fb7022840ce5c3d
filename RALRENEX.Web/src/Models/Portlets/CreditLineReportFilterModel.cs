/*
 * Holds a credit line report filter as strings for a web filter form and converts it to and from a
 * CreditLineReportFilter entity. FillFilterEntity turns the strings into typed values and keeps
 * the entity's values for most blank fields. It resolves the currency and quotation place ids
 * through repositories from IocContainer and falls back to configured defaults. SetRegularValues
 * goes the other way, SetDefaultValues seeds a new form, and GetFilterItemsForFill lists the form
 * fields grouped into rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Settings;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using RALRENEX.BL;
using RALRENEX.BL.Data.Portlets.CreditLineReport;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using BRADEREX.GeneralSetup.BL;
using MiroLin;
using MiroLin.Tools;
using FastEnumUtility;

namespace RALRENEX.Web.Models.Portlets
{
    using SR = RALRENEX.BL.SR;

    public class CreditLineReportFilterModel : SimpleGridFilterModel<CreditLineReportFilter>
    {
        #region .ctor

        /// <summary>
        /// Leaves every property null until values are set on it.
        /// </summary>
        public CreditLineReportFilterModel()
        {
        }

        /// <summary>
        /// A null filter throws before anything is read. Otherwise InitByFilterEntity receives the
        /// filter.
        /// </summary>
        public CreditLineReportFilterModel(CreditLineReportFilter filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            InitByFilterEntity(filter);
        }

        #endregion

        public virtual string ConterParties { get; set; }

        public virtual string TrnCurrencies { get; set; }


        /// <summary>
        /// Holds the quotation place id as invariant digits. GetQuotationPlace treats anything that
        /// is not an integer as "use the default".
        /// </summary>
        public virtual string QuotationPlace { get; set; }

        /// <summary>
        /// Holds a currency id. Blank means the default area currency in GetReportCcy.
        /// </summary>
        public virtual string ReportCcy { get; set; }

        public virtual string ReferenceCcy { get; set; }


        public virtual string Companies { get; set; }

        public virtual string Categories { get; set; }

        public virtual string SubCategories { get; set; }

        public virtual string TrxCodes { get; set; }

        /// <summary>
        /// Holds a date as text. SetDefaultValues fills it with the user's current date in the
        /// localized date format.
        /// </summary>
        public virtual string ATDate { get; set; }

        public virtual string StartValidityPeriodFrom { get; set; }

        public virtual string StartValidityPeriodTo { get; set; }

        public virtual string EndValidityPeriodFrom { get; set; }

        public virtual string EndValidityPeriodTo { get; set; }


        /// <summary>
        /// Holds "true" or "false" as written by SetRegularValues. Any other text leaves the
        /// entity's flag unchanged when filling.
        /// </summary>
        public virtual string SwitchToChart { get; set; }

        public virtual string DisplayDetails { get; set; }

        /// <summary>
        /// Must hold a name FastEnum can parse, because FillFilterEntity parses it with no
        /// fallback.
        /// </summary>
        public virtual string ViewType { get; set; }

        public virtual string Totalization { get; set; }
        #region methods

        /// <summary>
        /// Reuses dest when given, so its values survive wherever this model's string is blank.
        /// Categories, currencies, quotation place and view type are always reassigned.
        /// </summary>
        protected override CreditLineReportFilter FillFilterEntity(CreditLineReportFilter dest = null)
        {
            var result = dest ?? new CreditLineReportFilter();

            // Assigned whatever the string holds, unlike the date fields below, which are guarded
            // against blank text.
            result.SubCategories = SimpleFilterModelHelper.ParseStringToEnumArray<DITransactionSubCategory>(SubCategories);
            result.Categories = SimpleFilterModelHelper.ParseStringToEnumArray<DITransactionCategory>(Categories);

            if (!string.IsNullOrWhiteSpace(ATDate))
            {
                result.ATDate = ATDate;
            }

            // The helper receives the filter's own collection objects rather than assigning new
            // ones, so the parsed ids reach the filter through those collections.
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<Company2DI, int>(Companies, result.Companies);
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<PartyBase2DI, int>(ConterParties, result.ConterParties);
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<Currency, string>(TrnCurrencies, result.TrnCurrencies);
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<DITransactionType, int>(TrxCodes, result.TrxCodes);

            // A blank bound keeps whatever dest already had, and for a new filter that is the
            // entity's initial value.
            if (!string.IsNullOrWhiteSpace(EndValidityPeriodFrom)) { result.EndValidityPeriodFrom = EndValidityPeriodFrom; }
            if (!string.IsNullOrWhiteSpace(EndValidityPeriodTo)) { result.EndValidityPeriodTo = EndValidityPeriodTo; }

            if (!string.IsNullOrWhiteSpace(StartValidityPeriodFrom)) { result.StartValidityPeriodFrom = StartValidityPeriodFrom; }
            if (!string.IsNullOrWhiteSpace(StartValidityPeriodTo)) { result.StartValidityPeriodTo = StartValidityPeriodTo; }

            // Always assigned. A blank or unparsable model value becomes the configured default
            // instead of dest's previous value.
            result.QuotationPlace = GetQuotationPlace();
            result.ReportCcy = GetReportCcy();
            result.ReferenceCcy = GetReferenceCcy();

            // bool.TryParse ignores case, so "true" and "True" both set the flag. Null, empty or
            // "on" leaves the flag as it was.
            if (bool.TryParse(SwitchToChart, out bool swChart))
            {
                result.SwitchToChart = swChart;
            }

            if (bool.TryParse(DisplayDetails, out bool displDetails))
            {
                result.DisplayDetails = displDetails;
            }

            // FastEnum.Parse throws on a null or unknown name. That stops the whole fill instead
            // of skipping this field.
            result.ViewType = FastEnum.Parse<CreditLinePortletViewType>(ViewType);

            return result;
        }

        /// <summary>
        /// Trims the id before the repository lookup, so " EUR " finds "EUR". Blank text gives the
        /// default area setting's RefCurrency, or null when that setting's Value is null.
        /// </summary>
        public virtual Currency GetReportCcy()
        {
            if (!string.IsNullOrWhiteSpace(ReportCcy))
                return IocContainer.Get<IRepository<Currency, string>>().Get(ReportCcy.Trim());

            return IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency;
        }

        /// <summary>
        /// Resolves the same way as GetReportCcy. When both ids are blank, both currencies resolve
        /// to the same default RefCurrency.
        /// </summary>
        public Currency GetReferenceCcy()
        {
            if (!string.IsNullOrWhiteSpace(ReferenceCcy))
                return IocContainer.Get<IRepository<Currency, string>>().Get(ReferenceCcy.Trim());

            return IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency;
        }

        /// <summary>
        /// A parsable id such as "12" loads quotation place 12 from the repository. "", null or
        /// "abc" return DefaultQPSetting.Value.
        /// </summary>
        public QuotationPlace GetQuotationPlace()
        {
            if (int.TryParse(QuotationPlace, out int qpIdInt))
                return IocContainer.Get<IRepository<QuotationPlace, int>>().Get(qpIdInt);

            return IocContainer.Get<DefaultQPSetting>().Value;
        }

        /// <summary>
        /// Clears the IsNew flag inherited from the base model.
        /// </summary>
        public void SetFilterModelAsDirty()
        {
            IsNew = false;
        }

        /// <summary>
        /// Selects every category and subcategory value, and sets the date to the current user's
        /// today in the current culture's format.
        /// </summary>
        protected override void SetDefaultValues()
        {
            ATDate = DateTimeHelper.CurrentUserNow.ToString(BaseLocalizationHelper.CSharpDateFormat, Cult.Cur());
            SubCategories = SimpleFilterModelHelper.GetAllValuesAsStringParamFromEnum<DITransactionSubCategory>();
            Categories = SimpleFilterModelHelper.GetAllValuesAsStringParamFromEnum<DITransactionCategory>();
        }

        /// <summary>
        /// Reverses FillFilterEntity by writing each entity value back as a string. The generic T
        /// is cast through object, so a filter of any other type throws InvalidCastException.
        /// </summary>
        protected override void SetRegularValues<T>(T filter)
        {
            if (filter == null) { throw new ArgumentNullException(nameof(filter)); }

            var destFilter = (CreditLineReportFilter)(object)filter;

            Companies = SimpleFilterModelHelper.ParseCollectionToString(destFilter.Companies);
            ATDate = destFilter.ATDate;
            // Each value becomes its string form and the values are joined with single commas, the
            // text FillFilterEntity passes to ParseStringToEnumArray. A null Categories or
            // SubCategories collection throws inside Select.
            Categories = string.Join(",", destFilter.Categories.Select(SimpleFilterModelHelper.ParseEnumToString));
            SubCategories = string.Join(",", destFilter.SubCategories.Select(SimpleFilterModelHelper.ParseEnumToString));
            StartValidityPeriodFrom = destFilter.StartValidityPeriodFrom;
            StartValidityPeriodTo = destFilter.StartValidityPeriodTo;
            EndValidityPeriodFrom = destFilter.EndValidityPeriodFrom;
            EndValidityPeriodTo = destFilter.EndValidityPeriodTo;
            ConterParties = SimpleFilterModelHelper.ParseCollectionToString(destFilter.ConterParties);
            TrnCurrencies = SimpleFilterModelHelper.ParseCollectionToString(destFilter.TrnCurrencies);
            TrxCodes = SimpleFilterModelHelper.ParseCollectionToString(destFilter.TrxCodes);
            // A saved filter without a reference currency shows the default area currency. This
            // stays null if the setting or its currency is null.
            ReferenceCcy = destFilter.ReferenceCcy?.Id ?? IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency?.Id;
            // Unlike ReferenceCcy, a filter without a report currency keeps the model's current
            // ReportCcy and does not use the configured default.
            ReportCcy = destFilter.ReportCcy?.Id ?? ReportCcy;
            // Ids are written with the invariant culture, so id 12 becomes "12" and reads back
            // through int.TryParse in GetQuotationPlace. The value is null only when the filter
            // and the default setting both lack a quotation place.
            QuotationPlace = destFilter.QuotationPlace?.Id.ToStringInvariant() ?? IocContainer.Get<DefaultQPSetting>().Value?.Id.ToStringInvariant(); 
            // bool.ToString gives "True" or "False". Lowercasing produces the "true"/"false" form
            // the form fields hold.
            SwitchToChart = destFilter.SwitchToChart.ToString().ToLowerInvariant();
            DisplayDetails = destFilter.DisplayDetails.ToString().ToLowerInvariant(); 
            Totalization = SimpleFilterModelHelper.ParseEnumToString(destFilter.Totalization);
            ViewType = SimpleFilterModelHelper.ParseEnumToString(destFilter.ViewType);
        }

        /// <summary>
        /// Yields the base items first, then this filter's fields. RowGroupNumber places them in
        /// four rows: nine items in row 1, the four validity bounds in row 2, the report currency,
        /// reference currency and quotation place in row 3, and SwitchToChart in row 4.
        /// </summary>
        protected override IEnumerable<ParamViewItem> GetFilterItemsForFill()
        {
            foreach (var paramViewItem in base.GetFilterItemsForFill())
            {
                yield return paramViewItem;
            }


            byte currentRowGroupNumber = 1;
            // Entity pickers describe their source through PropertyPath, while the enum, date and
            // bool fields further down use PrmType instead.
            yield return
                new ParamViewItem
                {
                    Name = nameof(Companies),
                    PropertyPath = (string)new PropertyPathInfo(typeof(Company2DI)),
                    Text = LocalizationHelper.GetEntityCaption(typeof(Company2DI)),
                    AllowMultipleValue = true,
                    RowGroupNumber = currentRowGroupNumber
                };

            yield return
                new ParamViewItem
                {
                    Name = nameof(ConterParties),
                    PropertyPath = (string)new PropertyPathInfo(typeof(PartyBase2DI)),
                    Text = SR.CounterParty2DI,
                    AllowMultipleValue = true,
                    RowGroupNumber = currentRowGroupNumber
                };

            yield return
                new ParamViewItem
                {
                    Name = nameof(TrxCodes),
                    PropertyPath = (string)new PropertyPathInfo(typeof(DITransactionType)),
                    Text = SR.TrxCodes,
                    AllowMultipleValue = true,
                    RowGroupNumber = currentRowGroupNumber
                };

            yield return
                new ParamViewItem
                {
                    Name = nameof(TrnCurrencies),
                    PropertyPath = (string)new PropertyPathInfo(typeof(Currency)),
                    Text = LocalizationHelper.GetEntityCaption(typeof(Currency)),
                    AllowMultipleValue = true,
                    RowGroupNumber = currentRowGroupNumber
                };

            // OnChangeFunction is a client-side handler path given as text. The CSS class qf-ctgr
            // matches the field in the browser.
            yield return new ParamViewItem
            {
                Name = nameof(Categories),
                PrmType = typeof(DITransactionCategory).AssemblyQualifiedName,
                Text = SR.Categories,
                AllowEmptyValue = false,
                AllowMultipleValue = true,
                RowGroupNumber = currentRowGroupNumber,
                IsRequired = true,
                CssClass = "col-lg-3 col-md-6 qf-ctgr",
                OnChangeFunction = "braderex.moduleData[\"braderex.diOutstandingFilter\"].instance.onCategoriesChange"
            };

            yield return new ParamViewItem
            {
                Name = nameof(SubCategories),
                PrmType = typeof(DITransactionSubCategory).AssemblyQualifiedName,
                Text = SR.SubCategory,
                AllowEmptyValue = false,
                AllowMultipleValue = true,
                RowGroupNumber = currentRowGroupNumber,
                IsRequired = true,
                CssClass = "col-lg-3 col-md-6 qf-sub-ctgr"
            };

            yield return new ParamViewItem
            {
                Name = nameof(ATDate),
                PrmType = typeof(DateTime).FullName,
                Text = SR.ATDate,
                AllowEmptyValue = false,
                RowGroupNumber = currentRowGroupNumber,
                IsRequired = true
            };

            yield return new ParamViewItem
            {
                Name = nameof(ViewType),
                PrmType = typeof(CreditLinePortletViewType).AssemblyQualifiedName,
                AllowMultipleValue = false,
                AllowEmptyValue = false,
                Text = SR.ViewType,
                RowGroupNumber = currentRowGroupNumber,
                OnChangeFunction = "braderex.moduleData[\"braderex.diOutstandingFilter\"].instance.onOnViewTypeChange",
                AdditionalAttributes = "id=\"ViewType\""
            };

            yield return new ParamViewItem
            {
                Name = nameof(DisplayDetails),
                PrmType = typeof(bool).FullName,
                Text = SR.DisplayDetails,
                RowGroupNumber = currentRowGroupNumber,
                AdditionalAttributes = "id=\"DisplayDetails\""
            };

            // Pre-increment moves from row 1 to row 2 before this item takes its number.
            yield return new ParamViewItem
            {
                Name = nameof(StartValidityPeriodFrom),
                PrmType = typeof(DateTime).FullName,
                Text = SR.StartValidityPeriodFrom,
                RowGroupNumber = ++currentRowGroupNumber,
                CssClass = "col-lg-3 col-md-6 trn-start-date-from date-picker-for-trn",
                OnChangeFunction = "braderex.moduleData[\"braderex.diOutstandingFilter\"].instance.onTrnPeriodChange",
            };

            yield return new ParamViewItem
            {
                Name = nameof(StartValidityPeriodTo),
                PrmType = typeof(DateTime).FullName,
                Text = SR.StartValidityPeriodTo,
                RowGroupNumber = currentRowGroupNumber,
                CssClass = "col-lg-3 col-md-6 trn-start-date-to date-picker-for-trn",
                OnChangeFunction = "braderex.moduleData[\"braderex.diOutstandingFilter\"].instance.onTrnPeriodChange",
            };

            yield return new ParamViewItem
            {
                Name = nameof(EndValidityPeriodFrom),
                PrmType = typeof(DateTime).FullName,
                Text = SR.EndValidityPeriodFrom,
                RowGroupNumber = currentRowGroupNumber,
                CssClass = "col-lg-3 col-md-6 trn-end-date-from date-picker-for-trn",
                OnChangeFunction = "braderex.moduleData[\"braderex.diOutstandingFilter\"].instance.onTrnPeriodChange",
            };

            // Post-increment: this item stays in row 2, and later items move to row 3.
            yield return new ParamViewItem
            {
                Name = nameof(EndValidityPeriodTo),
                PrmType = typeof(DateTime).FullName,
                Text = SR.EndValidityPeriodTo,
                RowGroupNumber = currentRowGroupNumber++,
                CssClass = "col-lg-3 col-md-6 trn-end-date-to date-picker-for-trn",
                OnChangeFunction = "braderex.moduleData[\"braderex.diOutstandingFilter\"].instance.onTrnPeriodChange",
            };

            yield return
                new ParamViewItem
                {
                    Name = nameof(ReportCcy),
                    PropertyPath = (string)new PropertyPathInfo(typeof(Currency)),
                    Text = SR.ReportCcy,
                    RowGroupNumber = currentRowGroupNumber,
                };


            yield return
                new ParamViewItem
                {
                    Name = nameof(ReferenceCcy),
                    PropertyPath = (string)new PropertyPathInfo(typeof(Currency)),
                    Text = SR.ReferenceCcy,
                    RowGroupNumber = currentRowGroupNumber,
                };

            // Post-increment again: quotation place stays in row 3, and SwitchToChart gets row 4.
            yield return
                new ParamViewItem
                {
                    Name = nameof(QuotationPlace),
                    PropertyPath = (string)new PropertyPathInfo(typeof(QuotationPlace)),
                    Text = LocalizationHelper.GetEntityCaption(typeof(QuotationPlace)),
                    RowGroupNumber = currentRowGroupNumber++,
                };

            yield return
                new ParamViewItem
                {
                    Name = nameof(SwitchToChart),
                    PrmType = typeof(bool).FullName,
                    Text = RALRENEX.Web.SR.SwitchToChart,
                    RowGroupNumber = currentRowGroupNumber,
                };
        }

        #endregion
    }
}
