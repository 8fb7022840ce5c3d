/*
 * Binds the treasury portlet's filter form, whose fields are all held as strings, to a
 * DiTreasuryFilter entity and back. FillFilterEntity parses the strings onto the entity that the
 * base class fills, SetRegularValues turns an entity back into strings, and SetDefaultValues seeds
 * a new form. The booleans are written as lowercase "true"/"false", which bool.TryParse in
 * FillFilterEntity reads back. GetFilterItemsForFill describes the form's fields in numbered row
 * groups, and GetDependencies narrows the account lookup by the chosen companies and banks. A
 * closing AutoMapper profile maps the portlet DTO and model both ways and copies filter models
 * without overwriting values with nulls.
 */
using AutoMapper;
using BRADEREX.Cash.BL.Data.CPW;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using RALRENEX.BL;
using RALRENEX.BL.Data.Portlets.NetTreasury;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using ALRIMEX.Web.Main.Models.SimpleGrid;

namespace RALRENEX.Web.Models.Portlets
{
    using SR = RALRENEX.BL.SR;

    /// <summary>
    /// Adds the treasury-specific fields to the generic portlet filter model, with DiTreasuryFilter
    /// as the entity that is filled and read.
    /// </summary>
    [DisplayResourceAttribute(typeof(SR))]
    public class DiTreasuryFilterModel : DiPortletFilterModelBase<DiTreasuryFilter, DiTreasuryRights>
    {
        #region Properties

        /// <summary>
        /// Each property here holds a raw form value as text. Ids and enum lists are converted by
        /// SimpleFilterModelHelper, and booleans are converted by bool parsing.
        /// </summary>
        public string Accounts { get; set; }
        public string Companies { get; set; }
        public string Banks { get; set; }
        public string Totalization { get; set; }
        public string UseBankAccountBalance { get; set; }
        public string UseIntercoAccountBalance { get; set; }
        public string UseOutstandingBalance { get; set; }
        public string SubCategory { get; set; }
        public string DateType { get; set; }
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
        public string ViewType { get; set; }

        /// <summary>
        /// Static, so the dependency map is built once by GetDependencies and then shared by every
        /// instance.
        /// </summary>
        private static Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> _dependencies;

        #endregion

        #region Methods

        /// <summary>
        /// Starts from the entity that the base class fills, which may be the given dest, and then
        /// overlays the treasury fields parsed from their string forms.
        /// </summary>
        protected override DiTreasuryFilter FillFilterEntity(DiTreasuryFilter dest = null)
        {
            var filter = base.FillFilterEntity(dest);

            // The type arguments name the looked-up entity and its key type: long ids for
            // accounts, int ids for banks and companies.
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<AccountBaseCompany, long>(this.Accounts, filter.Accounts);
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<Bank, int>(Banks, filter.Banks);
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<Company, int>(Companies, filter.Companies);
            // Unlike the booleans below, the three enums have no Try form, so Totalization,
            // DateType and ViewType must each hold a valid member name or value.
            filter.Totalization = FastEnumUtility.FastEnum.Parse<TotalizationBy>(Totalization);
            filter.DateType = FastEnumUtility.FastEnum.Parse<CashDateType>(DateType);
            filter.ViewType = FastEnumUtility.FastEnum.Parse<TreasuryReportViewType>(ViewType);
            var useBankBalance = false;
            // TryParse ignores case. On text it cannot parse, the filter keeps the value it
            // already had from the base fill. The false initialiser is overwritten by the out
            // argument either way.
            if (bool.TryParse(this.UseBankAccountBalance, out useBankBalance))
            {
                filter.UseBankAccountBalance = useBankBalance;
            }
            var useIntercoBalance = false;
            if (bool.TryParse(this.UseIntercoAccountBalance, out useIntercoBalance))
            {
                filter.UseIntercoAccountBalance = useIntercoBalance;
            }
            var useOutstandingBalance = false;
            if (bool.TryParse(this.UseOutstandingBalance, out useOutstandingBalance))
            {
                filter.UseOutstandingBalance = useOutstandingBalance;
            }
            // A hash set is built, so a SubCategory string that names the same category twice
            // yields only one entry.
            filter.Categories = SimpleFilterModelHelper.ParseStringToEnumArray<DITransactionSubCategory>(SubCategory).ToHashSet();
            // DateFrom is always copied, even when empty. An empty DateTo clears the filter's
            // DateTo, which matches DateTo being the only optional date
            // field.
            filter.DateFrom = DateFrom;
            filter.DateTo = string.IsNullOrWhiteSpace(this.DateTo) ? null : DateTo;
            return filter;
        }

        /// <summary>
        /// Reverse of FillFilterEntity: writes the entity's values back into the string properties
        /// that the form shows.
        /// </summary>
        protected override void SetRegularValues<T>(T filter)
        {
            // Checked before the cast so that a null argument is reported as such, rather than as
            // a cast failure.
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            // T is a generic parameter, so the cast goes through object. A filter of any other
            // type throws InvalidCastException here.
            DiTreasuryFilter dest = (DiTreasuryFilter) (object) filter;
            base.SetRegularValues(dest);
            this.Accounts = SimpleFilterModelHelper.ParseCollectionToString(dest.Accounts);
            Companies = SimpleFilterModelHelper.ParseCollectionToString(dest.Companies);
            Banks = SimpleFilterModelHelper.ParseCollectionToString(dest.Banks);
            Totalization = SimpleFilterModelHelper.ParseEnumToString(dest.Totalization);
            ViewType = SimpleFilterModelHelper.ParseEnumToString(dest.ViewType);
            DateType = SimpleFilterModelHelper.ParseEnumToString(dest.DateType);
            // bool.ToString gives "True" or "False". Lowercasing yields "true"/"false", the same
            // form that SetDefaultValues writes.
            UseBankAccountBalance = dest.UseBankAccountBalance.ToString().ToLowerInvariant();
            UseIntercoAccountBalance = dest.UseIntercoAccountBalance.ToString().ToLowerInvariant();
            UseOutstandingBalance = dest.UseOutstandingBalance.ToString().ToLowerInvariant();
            this.DateTo = dest.DateTo;
            this.DateFrom = dest.DateFrom;
            // Categories are joined with commas, for example two categories give "X,Y". An empty
            // set gives an empty string.
            SubCategory = string.Join(",", dest.Categories.Select(SimpleFilterModelHelper.ParseEnumToString));
        }

        /// <summary>
        /// Seeds a new form. Both dates are set to the current user's today, so by default the
        /// range covers a single day.
        /// </summary>
        protected override void SetDefaultValues()
        {
            base.SetDefaultValues();

            // Formatted with the shared C# date format and the current culture.
            this.DateTo = DateTimeHelper.CurrentUserNow.ToString(BaseLocalizationHelper.CSharpDateFormat, Cult.Cur());
            this.DateFrom = DateTimeHelper.CurrentUserNow.ToString(BaseLocalizationHelper.CSharpDateFormat, Cult.Cur());
            UseBankAccountBalance = true.ToString().ToLowerInvariant();
            UseIntercoAccountBalance = true.ToString().ToLowerInvariant();
            UseOutstandingBalance = true.ToString().ToLowerInvariant();
            // The coalesce keeps ViewType non-null even if the enum has no string value.
            ViewType = TreasuryReportViewType.Date.ToStringEnumVal() ?? "";
            // Every subcategory is selected by default.
            SubCategory = SimpleFilterModelHelper.GetAllValuesAsStringParamFromEnum<DITransactionSubCategory>();
            // SwitchToChart comes from the base model and starts off.
            this.SwitchToChart = false.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Builds the map on first call and caches it in the static field. Each key names a lookup
        /// field whose choices depend on other fields. Each tuple gives the source field, the path
        /// on the looked-up entity, and the comparison to apply. For example, choosing companies 3
        /// and 5 limits Accounts to those whose AccOwner.Id equals 3 or 5, and choosing banks does
        /// the same through Branch.Bank.Id.
        /// </summary>
        protected override Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> GetDependencies()
        {
            return _dependencies ?? (_dependencies = new Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>>
            {
                {
                    nameof(Accounts),
                        new List<Tuple<string, PropertyPathInfo, FilterOperator>>
                        {
                        new Tuple<string, PropertyPathInfo, FilterOperator>(
                            nameof(Companies),
                            new PropertyPathInfo((Expression<Func<AccountBaseCompany, int>>) (e => e.AccOwner.Id)),
                            FilterOperator.Equal),
                        new Tuple<string, PropertyPathInfo, FilterOperator>(
                            nameof(Banks),
                            new PropertyPathInfo((Expression<Func<Account, int>>) (e => e.Branch.Bank.Id)),
                            FilterOperator.Equal)
                        }
                }
            });
        }

        /// <summary>
        /// An iterator: it yields the base items first, then the treasury items, each tagged with
        /// the row group it belongs to.
        /// </summary>
        protected override IEnumerable<ParamViewItem> GetFilterItemsForFill()
        {
            foreach (var paramViewItem in base.GetFilterItemsForFill())
            {
                yield return paramViewItem;
            }
            // Counts the row groups. It is raised before each new group, from 1 up to 6 in total.
            byte rowGroupNumber = 1;
            // The account lookup uses a predefined prefilter whose ids come from
            // DiTreasuryFilterHelper. GetDependencies then narrows it further by Companies and
            // Banks.
            yield return new ParamViewItem
            {
                Name = nameof(this.Accounts),
                PropertyPath = new PropertyPathInfo(typeof(AccountBaseCompany)),
                Text = LocalizationHelper.GetEntityCaption(typeof(AccountBaseCompany)),
                AllowMultipleValue = true,
                RowGroupNumber = rowGroupNumber,
                AdditionalAttributes = "lookupUsePredefindedPrefilter='true'",
                PrefilteredIds = DiTreasuryFilterHelper.GetPrefilteredIdsForAccount()
            };
            yield return new ParamViewItem
            {
                Name = nameof(this.Banks),
                PropertyPath = new PropertyPathInfo(typeof(Bank)),
                Text = LocalizationHelper.GetEntityCaption(typeof(Bank)),
                AllowMultipleValue = true,
                RowGroupNumber = rowGroupNumber
            };
            yield return new ParamViewItem
            {
                Name = nameof(this.Companies),
                PropertyPath = new PropertyPathInfo(typeof(Company)),
                Text = LocalizationHelper.GetEntityCaption(typeof(Company)),
                AllowMultipleValue = true,
                RowGroupNumber = rowGroupNumber
            };
            // TrnCurrencies is inherited from the base model but is placed in this first lookup
            // row.
            yield return new ParamViewItem
            {
                Name = nameof(this.TrnCurrencies),
                PropertyPath = new PropertyPathInfo(typeof(Currency)),
                Text = LocalizationHelper.GetEntityCaption(typeof(Currency)),
                AllowMultipleValue = true,
                RowGroupNumber = rowGroupNumber
            };
            rowGroupNumber += 1;
            // DateFrom is required and cannot be empty. DateTo, next, may stay empty, which
            // FillFilterEntity turns into null.
            yield return new ParamViewItem
            {
                Name = nameof(this.DateFrom),
                PrmType = typeof(DateTime).FullName,
                Text = SR.DateFrom,
                AllowEmptyValue = false,
                RowGroupNumber = rowGroupNumber,
                IsRequired = true
            };
            yield return new ParamViewItem
            {
                Name = nameof(this.DateTo),
                PrmType = typeof(DateTime).FullName,
                Text = SR.DateTo,
                AllowEmptyValue = true,
                RowGroupNumber = rowGroupNumber,
                AdditionalAttributes = "id=\"filter_datepicker_dateto\""
            };
            // Counterparties and intermediaries are both chosen from the same party lookup type.
            yield return new ParamViewItem
            {
                Name = nameof(this.ConterParties),
                PropertyPath = new PropertyPathInfo(typeof(PartyBase2DI)),
                Text = SR.ConterParties,
                AllowMultipleValue = true,
                RowGroupNumber = rowGroupNumber
            };
            yield return new ParamViewItem
            {
                Name = nameof(this.Intermediaries),
                PropertyPath = new PropertyPathInfo(typeof(PartyBase2DI)),
                Text = SR.Intermediaries,
                AllowMultipleValue = true,
                RowGroupNumber = rowGroupNumber
            };
            rowGroupNumber += 1;
            // Enum fields pass their assembly-qualified type name, and system types such as
            // DateTime and Boolean pass their full name. SubCategory is the only required
            // multi-select enum.
            yield return new ParamViewItem
            {
                Name = nameof(this.SubCategory),
                PrmType = typeof (DITransactionSubCategory).AssemblyQualifiedName,
                Text = SR.SubCategory,
                AllowMultipleValue = true,
                AllowEmptyValue = false,
                RowGroupNumber = rowGroupNumber,
                IsRequired = true
            };
            yield return new ParamViewItem
            {
                Name = nameof(this.DateType),
                PrmType = typeof (CashDateType).AssemblyQualifiedName,
                Text = SR.DateType,
                AllowMultipleValue = false,
                AllowEmptyValue = false,
                RowGroupNumber = rowGroupNumber
            };
            yield return new ParamViewItem
            {
                Name = nameof(this.ViewType),
                PrmType = typeof (TreasuryReportViewType).AssemblyQualifiedName,
                Text = SR.ViewType,
                AllowMultipleValue = false,
                AllowEmptyValue = false,
                RowGroupNumber = rowGroupNumber,
                AdditionalAttributes = "id=\"filter_view_type\"",
                OnChangeFunction = "braderex.moduleData[\"braderex.diTreasuryPortlet\"].instance.onViewTypeChange"
            };
            yield return new ParamViewItem
            {
                Name = nameof(this.Totalization),
                PrmType = typeof(TotalizationBy).AssemblyQualifiedName,
                Text = SR.Totalization,
                AllowMultipleValue = false,
                AllowEmptyValue = false,
                RowGroupNumber = rowGroupNumber
            };
            rowGroupNumber += 1;
            // Report currency, reference currency and quotation place make up the required
            // conversion row.
            yield return new ParamViewItem
            {
                Name = nameof(this.ReportCcy),
                PropertyPath = new PropertyPathInfo(typeof(Currency)),
                Text = SR.ReportCcy,
                RowGroupNumber = rowGroupNumber,
                IsRequired = true
            };
            yield return new ParamViewItem
            {
                Name = nameof(this.ReferenceCcy),
                PropertyPath = new PropertyPathInfo(typeof(Currency)),
                Text = SR.ReferenceCcy,
                RowGroupNumber = rowGroupNumber,
                IsRequired = true
            };

            yield return new ParamViewItem
            {
                Name = nameof(this.QuotationPlace),
                PropertyPath = new PropertyPathInfo(typeof(QuotationPlace)),
                Text = LocalizationHelper.GetEntityCaption(typeof(QuotationPlace)),
                RowGroupNumber = rowGroupNumber,
                IsRequired = true
            };

            rowGroupNumber += 1;
            // The three balance toggles share one row. Their values round-trip through the
            // lowercase "true"/"false" strings.
            yield return new ParamViewItem
            {
                Name = nameof(this.UseBankAccountBalance),
                PrmType = typeof(Boolean).FullName,
                Text = SR.UseBankAccountBalance,
                AllowEmptyValue = false,
                RowGroupNumber = rowGroupNumber,
            };
            yield return new ParamViewItem
            {
                Name = nameof(this.UseOutstandingBalance),
                PrmType = typeof(Boolean).FullName,
                Text = SR.UseOutstandingBalance,
                AllowEmptyValue = false,
                RowGroupNumber = rowGroupNumber,
            };
            yield return new ParamViewItem
            {
                Name = nameof(this.UseIntercoAccountBalance),
                PrmType = typeof(Boolean).FullName,
                Text = SR.UseIntercoAccountBalance,
                AllowEmptyValue = false,
                RowGroupNumber = rowGroupNumber,
            };
            rowGroupNumber += 1;
            // This label comes from the web assembly's resources, not from the BL resources
            // aliased as SR.
            yield return new ParamViewItem
            {
                Name = nameof(this.SwitchToChart),
                PrmType = typeof(Boolean).FullName,
                Text = RALRENEX.Web.SR.SwitchToChart,
                AllowEmptyValue = false,
                RowGroupNumber = rowGroupNumber,
            };
        }

        #endregion
    }

    /// <summary>
    /// AutoMapper profile for the portlet: DTO to model and back, plus a
    /// filter-model-to-filter-model copy.
    /// </summary>
    public class TreasuryPortletMapping : Profile
    {
        #region Constructors

        public TreasuryPortletMapping()
        {
            CreateMap<DiTreasuryDto, DiTreasuryModel>();
            CreateMap<DiTreasuryModel, DiTreasuryDto>();
            // When one filter model is copied onto another, the condition skips any source member
            // whose value is null, so the destination keeps its own value there. The three
            // currency and quotation members are mapped explicitly under the same rule.
            CreateMap<DiTreasuryFilterModel, DiTreasuryFilterModel>().ForMember(src => src.QuotationPlace, opt => opt.MapFrom(x => x.QuotationPlace)).ForMember(src => src.ReferenceCcy, opt => opt.MapFrom(x => x.ReferenceCcy)).ForMember(src => src.ReportCcy, opt => opt.MapFrom(x => x.ReportCcy)).ForAllMembers(o => o.Condition((_, __, value) => value != null));
        }

        #endregion
    }
}
