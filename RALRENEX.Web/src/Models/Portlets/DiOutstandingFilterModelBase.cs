/*
 * Converts a portlet filter form between its string-valued model properties and a typed
 * outstanding-transactions filter, and describes the fields the form shows. FillFilterEntity
 * parses the strings into the filter entity. SetRegularValues writes a filter back into
 * comma-separated strings. SetDefaultValues seeds a first-load state, and GetFilterItemsForFill
 * yields the field descriptors grouped into numbered rows. GetDependencies ties the
 * initial-account lookup to the chosen companies. The second class seeds predefined filters with
 * fixed currencies, a quotation place and a current-date formula.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using RALRENEX.BL.Data.Portlets.Outstanding;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Transaction;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using RALRENEX.BL.Schedule;
using MiroLin.Web.ViewModelConfiguration;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Localization;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL;
using RALRENEX.BL.Data.Portlets;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System.Collections;

namespace RALRENEX.Web.Models.Portlets
{
    using SR = RALRENEX.BL.SR;

	public abstract class DiOutstandingFilterModelBase<TFilter, TRights> : DiPortletFilterModelBase<TFilter, TRights>
		where TFilter : DiOutstandingFilterBase<TRights,TFilter>, new()
		where TRights : BasePortletRights<TFilter>
	{
		#region Fields

		/// <summary>
		/// Static in a generic class, so there is one cache per closed TFilter/TRights pair, built
		/// lazily by GetDependencies. Each key is a dependent field name; each tuple gives the
		/// field it depends on, the property path to compare and the operator.
		/// </summary>
		private static Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> _dependencies;

		#endregion
		#region Properties

		/// <summary>
		/// Every property holds raw form text: dates as formatted strings, multi-selects as
		/// comma-separated lists (SetRegularValues joins with ","), flags as "True"/"False".
		/// </summary>
		public string ATDate { get; set; }

		public string Companies { get; set; }

		public string Categories { get; set; }

		public string SubCategories { get; set; }

		public string Folders { get; set; }

		public string InitialAccs { get; set; }


		public string Portfolios { get; set; }

		public string Statuses { get; set; }

		public string TrnStartDateFromDate { get; set; }

		public string TrnStartDateToDate { get; set; }

		public string TrnEndDateFromDate { get; set; }

		public string TrnEndDateToDate { get; set; }

		public string Dimension { get; set; }

		public string RateTypes { get; set; }

		public string UseIntercoAccsOnly { get; set; }

		public string IncludeAmortizationAtDate { get; set; }
		#endregion

		#region Methods

		/// <summary>
		/// Starts from the base result and then overlays this class's fields. Enum lists are always
		/// reassigned from the parsed text. ATDate and the four period dates only overwrite when
		/// non-blank, so an empty box keeps whatever the base filter already held. Entity
		/// selections are passed into the filter's existing collections rather than assigned.
		/// </summary>
		protected override TFilter FillFilterEntity(TFilter dest = null)
		{
			TFilter filter = base.FillFilterEntity(dest);

			filter.Categories = SimpleFilterModelHelper.ParseStringToEnumArray<DITransactionCategory>(Categories);
			filter.SubCategories = SimpleFilterModelHelper.ParseStringToEnumArray<DITransactionSubCategory>(SubCategories);
			if (!string.IsNullOrWhiteSpace(ATDate))
				filter.ATDate = ATDate;
			// The second type argument matches each entity's key type: int for companies, string
			// for portfolios and folders, long for accounts.
			SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<Company2DI, int>(Companies, filter.Companies);
			SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<Portfolio, string>(Portfolios, filter.Portfolios);
			SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<Folder, string>(Folders, filter.Folders);
			SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<Account2DI, long>(InitialAccs, filter.InitialAccs);
			if (!string.IsNullOrWhiteSpace(TrnStartDateFromDate))
				filter.TrnStartDateFromDate = TrnStartDateFromDate;
			if (!string.IsNullOrWhiteSpace(TrnStartDateToDate))
				filter.TrnStartDateToDate = TrnStartDateToDate;
			if (!string.IsNullOrWhiteSpace(TrnEndDateFromDate))
				filter.TrnEndDateFromDate = TrnEndDateFromDate;
			if (!string.IsNullOrWhiteSpace(TrnEndDateToDate))
				filter.TrnEndDateToDate = TrnEndDateToDate;
			filter.RateTypes = SimpleFilterModelHelper.ParseStringToEnumArray<RateType>(RateTypes);
			filter.Statuses = SimpleFilterModelHelper.ParseStringToEnumArray<DITransactionStatus>(Statuses);
			filter.Dimension = SimpleFilterModelHelper.ParseStringToEnumArray<DiOutstandingDimension>(Dimension);
			// Text that fails to parse, such as null, empty or "yes", leaves the flag as it was.
			// bool.TryParse accepts "True" or "false" regardless of case.
			if (bool.TryParse(UseIntercoAccsOnly, out bool isUseIntercoAccsOnly))
				filter.UseIntercoAccsOnly = isUseIntercoAccsOnly;
			return filter;
		}

		/// <summary>
		/// Mirror of FillFilterEntity: reads a filter back into the string properties so the form
		/// can redisplay it. The null check runs before base is called.
		/// </summary>
		protected override void SetRegularValues<T>(T filter) 
		{
			if (filter == null)
			{
				throw new ArgumentNullException(nameof(filter));
			}

			base.SetRegularValues(filter);

			// The cast goes through object because the compiler cannot convert a type parameter T
			// straight to TFilter. It throws InvalidCastException at run time if the argument is
			// not a TFilter.
			var outstandingFilter = (TFilter)(object)filter;

			Companies = SimpleFilterModelHelper.ParseCollectionToString(outstandingFilter.Companies);
			ATDate = outstandingFilter.ATDate;
			// Each enum set becomes one comma-joined string, e.g. two selected values give "x,y"
			// and an empty set gives "". FillFilterEntity parses that shape back.
			Categories = string.Join(",", outstandingFilter.Categories.Select(SimpleFilterModelHelper.ParseEnumToString));
			SubCategories = string.Join(",", outstandingFilter.SubCategories.Select(SimpleFilterModelHelper.ParseEnumToString));
			Portfolios = SimpleFilterModelHelper.ParseCollectionToString(outstandingFilter.Portfolios);
			Folders = SimpleFilterModelHelper.ParseCollectionToString(outstandingFilter.Folders);
			InitialAccs = SimpleFilterModelHelper.ParseCollectionToString(outstandingFilter.InitialAccs);
			Statuses = string.Join(",", outstandingFilter.Statuses.Select(SimpleFilterModelHelper.ParseEnumToString));
			TrnStartDateFromDate = outstandingFilter.TrnStartDateFromDate;
			TrnStartDateToDate = outstandingFilter.TrnStartDateToDate;
			TrnEndDateFromDate = outstandingFilter.TrnEndDateFromDate;
			TrnEndDateToDate = outstandingFilter.TrnEndDateToDate;
			Dimension = string.Join(",", outstandingFilter.Dimension.Select(SimpleFilterModelHelper.ParseEnumToString));
			RateTypes = string.Join(",", outstandingFilter.RateTypes.Select(SimpleFilterModelHelper.ParseEnumToString));
			// bool.ToString yields "True" or "False", which bool.TryParse in FillFilterEntity
			// reads back.
			UseIntercoAccsOnly = outstandingFilter.UseIntercoAccsOnly.ToString();
			IncludeAmortizationAtDate = outstandingFilter.IncludeAmortizationAtDate.ToString();
		}

		/// <summary>
		/// Every value of each enum is selected, so a fresh form does not narrow by status,
		/// category, sub-category or rate type. ATDate is today in the user's time, formatted with
		/// the application date format and current culture. Entity selections and period dates stay
		/// unset.
		/// </summary>
		protected override void SetDefaultValues()
		{
			ATDate = DateTimeHelper.CurrentUserNow.ToString(BaseLocalizationHelper.CSharpDateFormat, Cult.Cur());
			Statuses = SimpleFilterModelHelper.GetAllValuesAsStringParamFromEnum<DITransactionStatus>();
			SubCategories = SimpleFilterModelHelper.GetAllValuesAsStringParamFromEnum<DITransactionSubCategory>();
			Categories = SimpleFilterModelHelper.GetAllValuesAsStringParamFromEnum<DITransactionCategory>();
			RateTypes = SimpleFilterModelHelper.GetAllValuesAsStringParamFromEnum<RateType>();
			UseIntercoAccsOnly = false.ToString();
		}

		/// <summary>
		/// Only InitialAccs has a dependency: its lookup is restricted to accounts whose
		/// AccOwner.Id is In the ids currently chosen under Companies.
		/// </summary>
		protected override Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> GetDependencies()
		{
			return _dependencies ??= new Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>>
			{
				{
					nameof(InitialAccs),
					new List<Tuple<string, PropertyPathInfo, FilterOperator>>
					{
						new Tuple<string, PropertyPathInfo, FilterOperator>(
							nameof(Companies),
							new PropertyPathInfo((Expression<Func<AccountBaseCompany, int>>)(e => e.AccOwner.Id)),
							FilterOperator.In),
					}
				}
			};
		}
		/// <summary>
		/// Base items come first, then this class's fields in display order. The order of the
		/// yields is the order the fields appear on the form.
		/// </summary>
		protected override IEnumerable<ParamViewItem> GetFilterItemsForFill()
		{
			foreach (var item in base.GetFilterItemsForFill())
			{
				yield return item;
			}
			// An item written with rowGroupNumber++ still gets the current number, and the item
			// after it starts a new row. Traced: Companies, counterparties and intermediaries sit
			// in row 1. Portfolios, Folders, currencies and InitialAccs sit in row 2. Categories,
			// SubCategories, Statuses and RateTypes sit in row 3. ATDate is alone in row 4. The
			// four period dates share row 5, and Dimension takes row 6. The two currencies and the
			// quotation place share row 7, and the two checkboxes share row 8.
			byte rowGroupNumber = 1;
			yield return new ParamViewItem
			{
				Name = nameof(Companies),
				PropertyPath = new PropertyPathInfo(typeof(Company2DI)),
				Text = LocalizationHelper.GetEntityCaption(typeof(Company2DI)),
				AllowMultipleValue = true,
				RowGroupNumber = rowGroupNumber
			};
			yield return new ParamViewItem
			{
				Name = nameof(ConterParties),
				PropertyPath = new PropertyPathInfo(typeof(PartyBase2DI)),
				Text = SR.CounterParty2DI,
				AllowMultipleValue = true,
				RowGroupNumber = rowGroupNumber
			};
			yield return new ParamViewItem
			{
				Name = nameof(Intermediaries),
				PropertyPath = new PropertyPathInfo(typeof(PartyBase2DI)),
				Text = SR.Intermediary,
				AllowMultipleValue = true,
				RowGroupNumber = rowGroupNumber++
			};
			yield return new ParamViewItem
			{
				Name = nameof(Portfolios),
				PropertyPath = new PropertyPathInfo(typeof(Portfolio)),
				Text = LocalizationHelper.GetEntityCaption(typeof(Portfolio)),
				AllowMultipleValue = true,
				RowGroupNumber = rowGroupNumber
			};

			yield return new ParamViewItem
			{
				Name = nameof(Folders),
				PropertyPath = new PropertyPathInfo(typeof(Folder)),
				Text = LocalizationHelper.GetEntityCaption(typeof(Folder)),
				AllowMultipleValue = true,
				RowGroupNumber = rowGroupNumber
			};

			yield return new ParamViewItem
			{
				Name = nameof(TrnCurrencies),
				PropertyPath = new PropertyPathInfo(typeof(Currency)),
				Text = LocalizationHelper.GetEntityCaption(typeof(Currency)),
				AllowMultipleValue = true,
				RowGroupNumber = rowGroupNumber
			};
			// The id "initAccs" and the predefined-prefilter attribute are written as raw markup.
			// PrefilteredIds come from the helper called with true, and the Companies dependency
			// in GetDependencies narrows this lookup further.
			yield return new ParamViewItem
			{
				Name = nameof(InitialAccs),
				PropertyPath = new PropertyPathInfo(typeof(Account2DI)),
				Text = SR.InitialAccount,
				AllowMultipleValue = true,
				RowGroupNumber = rowGroupNumber++,
				AdditionalAttributes = "lookupUsePredefindedPrefilter='true' id = \"initAccs\"",
				PrefilteredIds = DiOutstandingFilterHelper.GetPrefilteredIdsForAccount(true)
			};

			// OnChangeFunction is a client-side handler referenced only by string, so renaming the
			// script module or method breaks the handler without any compile error. The qf-ctgr
			// and qf-sub-ctgr classes give script a way to find these two fields.
			yield return new ParamViewItem
			{
				Name = nameof(Categories),
				PrmType = typeof(DITransactionCategory).AssemblyQualifiedName,
				Text = SR.Categories,
				AllowEmptyValue = false,
				AllowMultipleValue = true,
				RowGroupNumber = rowGroupNumber,
				IsRequired = true,
				CssClass = "col-lg-3 col-md-6 qf-ctgr",
				OnChangeFunction = "braderex.moduleData[\"braderex.diOutstandingFilter\"].instance.onCategoriesChange",
			};
			yield return new ParamViewItem
			{
				Name = nameof(SubCategories),
				PrmType = typeof(DITransactionSubCategory).AssemblyQualifiedName,
				Text = SR.SubCategory,
				AllowEmptyValue = false,
				AllowMultipleValue = true,
				RowGroupNumber = rowGroupNumber,
				IsRequired = true,
				CssClass = "col-lg-3 col-md-6 qf-sub-ctgr",
			};
			// Like Categories and SubCategories, this field is required and cannot be empty.
			// SetDefaultValues fills it with every status, so a new form passes the check.
			yield return new ParamViewItem
			{
				Name = nameof(Statuses),
				PrmType = typeof(DITransactionStatus).AssemblyQualifiedName,
				Text = SR.Statuses,
				AllowEmptyValue = false,
				AllowMultipleValue = true,
				RowGroupNumber = rowGroupNumber,
				IsRequired = true,
			};
			yield return new ParamViewItem
			{
				Name = nameof(RateTypes),
				PrmType = typeof(RateType).AssemblyQualifiedName,
				Text = SR.RateType,
				AllowEmptyValue = false,
				AllowMultipleValue = true,
				RowGroupNumber = rowGroupNumber++,
				IsRequired = true,
			};

			// Required and alone in its row. SetDefaultValues supplies today's date, and
			// FillFilterEntity keeps the base value if the box comes back blank.
			yield return new ParamViewItem
			{
				Name = nameof(ATDate),
				PrmType = typeof(DateTime).FullName,
				Text = SR.ATDate,
				AllowEmptyValue = false,
				RowGroupNumber = rowGroupNumber++,
				IsRequired = true,
			};
			// All four period pickers share the date-picker-for-trn class and the same
			// onTrnPeriodChange handler, so client code can treat them as one group.
			yield return new ParamViewItem
			{
				Name = nameof(TrnStartDateFromDate),
				PrmType = typeof(DateTime).FullName,
				Text = SR.TrnStartDateFromDate,
				RowGroupNumber = rowGroupNumber,
				CssClass = "col-lg-3 col-md-6 trn-start-date-from date-picker-for-trn",
				OnChangeFunction = "braderex.moduleData[\"braderex.diOutstandingFilter\"].instance.onTrnPeriodChange"
			};
			yield return new ParamViewItem
			{
				Name = nameof(TrnStartDateToDate),
				PrmType = typeof(DateTime).FullName,
				Text = SR.TrnStartDateToDate,
				RowGroupNumber = rowGroupNumber,
				CssClass = "col-lg-3 col-md-6 trn-start-date-to date-picker-for-trn",
				OnChangeFunction = "braderex.moduleData[\"braderex.diOutstandingFilter\"].instance.onTrnPeriodChange"
			};
			yield return new ParamViewItem
			{
				Name = nameof(TrnEndDateFromDate),
				PrmType = typeof(DateTime).FullName,
				Text = SR.TrnEndDateFromDate,
				RowGroupNumber = rowGroupNumber,
				CssClass = "col-lg-3 col-md-6 trn-end-date-from date-picker-for-trn",
				OnChangeFunction = "braderex.moduleData[\"braderex.diOutstandingFilter\"].instance.onTrnPeriodChange"
			};
			yield return new ParamViewItem
			{
				Name = nameof(TrnEndDateToDate),
				PrmType = typeof(DateTime).FullName,
				Text = SR.TrnEndDateToDate,
				RowGroupNumber = rowGroupNumber++,
				CssClass = "col-lg-3 col-md-6 trn-end-date-to date-picker-for-trn",
				OnChangeFunction = "braderex.moduleData[\"braderex.diOutstandingFilter\"].instance.onTrnPeriodChange"
			};
			// Dimension has no default in SetDefaultValues, yet AllowEmptyValue is false, so the
			// form relies on the user or a loaded filter to supply it.
			yield return new ParamViewItem
			{
				Name = nameof(Dimension),
				PrmType = typeof(DiOutstandingDimension).AssemblyQualifiedName,
				Text = SR.Dimension,
				AllowEmptyValue = false,
				AllowMultipleValue = true,
				RowGroupNumber = rowGroupNumber++,
			};
			yield return new ParamViewItem
			{
				Name = nameof(ReportCcy),
				PropertyPath = new PropertyPathInfo(typeof(Currency)),
				Text = SR.ReportCcy,
				RowGroupNumber = rowGroupNumber,
			};
			yield return new ParamViewItem
			{
				Name = nameof(ReferenceCcy),
				PropertyPath = new PropertyPathInfo(typeof(Currency)),
				Text = SR.ReferenceCcy,
				RowGroupNumber = rowGroupNumber,
			};
			yield return new ParamViewItem
			{
				Name = nameof(QuotationPlace),
				PropertyPath = new PropertyPathInfo(typeof(QuotationPlace)),
				Text = LocalizationHelper.GetEntityCaption(typeof(QuotationPlace)),
				RowGroupNumber = rowGroupNumber++,
			};
			yield return new ParamViewItem
			{
				Name = nameof(SwitchToChart),
				PrmType = typeof(bool).FullName,
				Text = RALRENEX.Web.SR.SwitchToChart,
				RowGroupNumber = rowGroupNumber,
			};

			// The id "useIntercoAccs" lets client script find this checkbox. Its value round-trips
			// as "True"/"False" text through FillFilterEntity and SetRegularValues.
			yield return new ParamViewItem
			{
				Name = nameof(UseIntercoAccsOnly),
				PrmType = typeof(bool).FullName,
				Text = RALRENEX.Web.SR.UseIntercoAccsOnly,
				RowGroupNumber = rowGroupNumber,
				OnChangeFunction = "braderex.moduleData[\"braderex.diOutstandingFilter\"].instance.onUseIntercoAccsOnlyChange",
				AdditionalAttributes = "id=\"useIntercoAccs\""
			};
		}
		#endregion

		/// <summary>
		/// Only sets IsNew to false; no filter values are touched.
		/// </summary>
		public void SetFilterModelAsDirty() 
		{
			IsNew = false;
		}

	}

	/// <summary>
	/// Seeds predefined filters over PaymentScheduleBase. Subclasses pass the entity path suffix
	/// and use the helpers below to fill enum selections and the date formula.
	/// </summary>
	public abstract class DiPortletsPredefinedFilterBase<TFilter, TFRContainer> : BasePredefinedFilter<PaymentScheduleBase, TFilter>
		where TFilter : DiPortletWithCurrency<TFRContainer>, new()
		where TFRContainer : FunctionalRightsContainer
	{
		/// <summary>
		/// Created once per instance when the field initializer runs. Every read of _currentDate
		/// formats this same model.
		/// </summary>
		private readonly MiroLin.BL.SlidingDate.SlidingDateModel _currentDateModel = MiroLin.BL.SlidingDate.SlidingDateCalculator.CurrentDate();

		protected DiPortletsPredefinedFilterBase(string entityPathSuffix) : base(entityPathSuffix) { }

		/// <summary>
		/// Both currencies become new Currency objects carrying only the Id "EUR" and are not
		/// loaded from a repository. The quotation place is queried by code "QP0" and is null when
		/// no row matches.
		/// </summary>
		protected override void FillFilter(TFilter parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new ArgumentNullException(nameof(parametersFilter));
			}

			parametersFilter.ReportCcy = new Currency { Id = "EUR" };
			parametersFilter.ReferenceCcy = new Currency { Id = "EUR" };
			parametersFilter.QuotationPlace = IocContainer.Get<IRepository<QuotationPlace, int>>().Queryable
				.FirstOrDefault(x => x.Code == "QP0");
		}

		/// <summary>
		/// Returns a new set on each call holding every declared value of TEnum, so callers can
		/// modify it without affecting one another.
		/// </summary>
		protected ISet<TEnum> GetAllValuesFromEnum<TEnum>() where TEnum : struct, Enum
		{
			return FastEnumUtility.FastEnum.GetValues<TEnum>().ToHashSet();
		}

		/// <summary>
		/// Expression-bodied, so ToFormula runs again on every read and returns the formula text
		/// rather than a resolved date.
		/// </summary>
		protected string _currentDate => _currentDateModel.ToFormula();
	}
}
