/*
 * Filter view model for a reconciliation summary portlet that keeps every setting as a string and
 * converts it to and from a RecSummaryPortletFilter. FillFilterEntity parses the strings into
 * entity collections, enums and booleans, and loads currencies and the quotation place from
 * repositories. SetRegularValues goes the other way and falls back to default settings for a
 * missing reference currency or quotation place. SetDefaultValues seeds the date, enum choices and
 * flags. GetFilterItemsForFill describes the input fields and their row groups, and
 * GetDependencies ties the account list to the chosen companies. Every lookup goes through
 * IocContainer, so the container must be configured before any conversion runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;

using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using SR = BRADEREX.Reconciliation.Web.SR;

namespace BRADEREX.Reconciliation.Web.Models.RecSummaryPortlet
{
	public class RecSummaryPortletFilterModel : SimpleGridFilterModel<RecSummaryPortletFilter>
	{
		/// <summary>
		/// Static, so it is built once on the first GetDependencies call and then shared by every
		/// instance of the model.
		/// </summary>
		private static Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> _dependencies;

		public RecSummaryPortletFilterModel()
		{
		}

        /// <summary>
        /// Null is rejected here, before the inherited InitByFilterEntity receives the filter.
        /// </summary>
        public RecSummaryPortletFilterModel(RecSummaryPortletFilter filter)
		{
            if (filter == null)
                throw new ArgumentNullException(nameof(filter));
            InitByFilterEntity(filter);
		}

		#region Properties

		/// <summary>
		/// Companies and Accounts hold id lists as text; FillFilterEntity turns them into
		/// Company2Rec and Account2Rec collections.
		/// </summary>
		public string Companies { get; set; }

		public string Accounts { get; set; }

		/// <summary>
		/// ReportDate stays text on both sides; it is copied as is and never parsed here.
		/// </summary>
		public string ReportDate { get; set; }

		public string Status { get; set; }

		public string ReportCurrency { get; set; }

        public string ReferenceCurrency { get; set; }

        /// <summary>
        /// Holds the quotation place id as text, which GetQuotationPlace reads back with
        /// Int32.TryParse.
        /// </summary>
        public string QuatationPlace { get; set; }

		public string ReportBy { get; set; }

		public string SubtotalBy { get; set; }

		/// <summary>
		/// Holds several sort values joined by commas, in the form SetRegularValues writes.
		/// </summary>
		public string SortBy { get; set; }

		/// <summary>
		/// HideEntries and OnlyLastComment hold bool.ToString() text, that is "True" or "False".
		/// </summary>
		public string HideEntries { get; set; }

        public string OnlyLastComment { get; set; }

		#endregion

		#region Overridden Members

		/// <summary>
		/// Заполняет объект фильтра по текущей модели представления.
		/// </summary>
		/// <param name="dest">Объект фильтра для заполнения. Если не задан, в качестве объекта фильтра создается новый.</param>
		/// <returns>Объект фильтра.</returns>
		protected override RecSummaryPortletFilter FillFilterEntity(RecSummaryPortletFilter dest = null)
		{
			// When dest is null a new filter is created; otherwise the given filter is changed in
			// place and returned.
			RecSummaryPortletFilter filter = dest ?? new RecSummaryPortletFilter();
            // The filter's own collections are passed to the helper to be filled, instead of new
            // collections being assigned.
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<Company2Rec, int>(this.Companies, filter.Companies);
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<Account2Rec, long>(this.Accounts, filter.Accounts);
			// Blank text keeps the filter's current ReportDate, so filling an existing dest does
			// not clear its date.
			if (!string.IsNullOrWhiteSpace(this.ReportDate))
				filter.ReportDate = this.ReportDate;
			// Status, ReportBy and SubtotalBy are parsed without the blank check that ReportDate
			// gets.
			filter.Status = FastEnumUtility.FastEnum.Parse<RecSummaryPortletStatus>(this.Status);
            // The three Get methods below load each value by id or fall back to a default setting.
            filter.Ccy = GetReportCcy();
            filter.RefCcy = GetReferenceCcy();
            filter.Qp = GetQuotationPlace();
            filter.ReportBy = FastEnumUtility.FastEnum.Parse<RecSummaryPortletReportBy>(this.ReportBy);
			filter.SubtotalBy = FastEnumUtility.FastEnum.Parse<RecSummaryPortletSubtotalBy>(this.SubtotalBy);
            filter.SortBy = this.SortBy.ParseStringToEnumArray<RecSummaryPortletSortBy>();
			bool s;
			// bool.TryParse ignores case, so "true" or "TRUE" is accepted. Text it rejects, such
			// as an empty string or "yes", leaves the filter's HideEntries unchanged.
			if(bool.TryParse(this.HideEntries, out s))
				filter.HideEntries = s;
            bool val;
            // Same rule as HideEntries: text that does not parse keeps the filter's existing
            // value.
            if(bool.TryParse(OnlyLastComment, out val))
                filter.OnlyLastComment = val;
            return filter;
		}

		/// <summary>
		/// Заполняет модель представления по объекту фильтра.
		/// </summary>
		/// <typeparam name="T">Тип объекта фильтра.</typeparam>
		/// <param name="filter">Объект фильтра.</param>
		protected override void SetRegularValues<T>(T filter)
		{
			// The double cast through object lets the generic T be treated as the portlet filter;
			// any other T throws InvalidCastException.
			RecSummaryPortletFilter portletFilter = (RecSummaryPortletFilter)(object)filter;
            Companies = portletFilter.Companies.ParseCollectionToString();
            Accounts = portletFilter.Accounts.ParseCollectionToString();
            ReportDate = portletFilter.ReportDate;
			Status = portletFilter.Status.ParseEnumToString();
            // With no reference currency on the filter, this falls back to the area default. The
            // chain ends in null if the setting value or its currency is null.
            ReferenceCurrency = portletFilter.RefCcy?.Id ?? IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency?.Id;
			// Unlike the reference currency, a missing report currency keeps the model's current
			// ReportCurrency rather than a default setting. If that text is blank, GetReportCcy
			// supplies the default later.
			ReportCurrency = portletFilter.Ccy?.Id ?? ReportCurrency;
			// Ids are written in culture-neutral form so GetQuotationPlace can parse them back; if
			// the default setting's value is null, the field becomes null.
			QuatationPlace = portletFilter.Qp?.Id.ToStringInvariant() ?? IocContainer.Get<DefaultQPSetting>().Value?.Id.ToStringInvariant();
			ReportBy = portletFilter.ReportBy.ParseEnumToString();
			SubtotalBy = portletFilter.SubtotalBy.ParseEnumToString();
		    // Joins the sort values with commas; an empty SortBy collection gives an empty string.
		    SortBy = String.Join(",", portletFilter.SortBy.Select(SimpleFilterModelHelper.ParseEnumToString<RecSummaryPortletSortBy>));
			// Writes "True" or "False", which FillFilterEntity reads back with bool.TryParse.
			HideEntries = portletFilter.HideEntries.ToString();
            OnlyLastComment = portletFilter.OnlyLastComment.ToString();
		}

        /// <summary>
        /// Blank text falls back to the area default reference currency, the same value
        /// GetReferenceCcy uses, so the two currencies then match. Otherwise the trimmed text is
        /// used as the id, so " USD " is loaded as "USD". The method is virtual, so a derived model
        /// can change how the report currency is chosen.
        /// </summary>
        public virtual Currency GetReportCcy()
        {
            return !string.IsNullOrWhiteSpace(ReportCurrency)
                       ? IocContainer.Get<IRepository<Currency, string>>().Get(ReportCurrency.Trim(), EagerLoadingMode.FirstLevelRelations)
                       : IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency;
        }

        /// <summary>
        /// Same rule as GetReportCcy, applied to ReferenceCurrency; this method is not virtual.
        /// </summary>
        public Currency GetReferenceCcy()
        {
            return !string.IsNullOrWhiteSpace(ReferenceCurrency)
                       ? IocContainer.Get<IRepository<Currency, string>>().Get(ReferenceCurrency.Trim(), EagerLoadingMode.FirstLevelRelations)
                       : IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency;
        }

        public QuotationPlace GetQuotationPlace()
        {
            // Text that is not an integer, such as null, blank or "abc", yields the default
            // quotation place setting. Text like "12" loads quotation place 12 from the
            // repository.
            return !Int32.TryParse(QuatationPlace, out int qpId) ? IocContainer.Get<DefaultQPSetting>().Value : IocContainer.Get<IRepository<QuotationPlace, int>>().Get(qpId, EagerLoadingMode.FirstLevelRelations);
        }

		/// <summary>
		/// Устанавливает значения для каждого свойства модели представления фильтра
		/// по умолчанию, т.е. инициализирует фильтр.
		/// </summary>
		protected override void SetDefaultValues()
		{
			// Today's date in the current user's time, formatted with the shared C# date format
			// and the current culture.
			ReportDate = DateTimeHelper.CurrentUserNow.ToString(BaseLocalizationHelper.CSharpDateFormat, Cult.Cur());
		    // The ?? "" keeps Status non-null if ToStringEnumVal returns null; ReportBy and
		    // SubtotalBy below follow the same rule.
		    Status = RecSummaryPortletStatus.NonReconciled.ToStringEnumVal() ?? "";
		    ReportBy = RecSummaryPortletReportBy.Account.ToStringEnumVal() ?? "";
		    SubtotalBy = RecSummaryPortletSubtotalBy.None.ToStringEnumVal() ?? "";
			HideEntries = false.ToString();
            OnlyLastComment = false.ToString();
		}

		/// <summary>
		/// Получить словарь, где ключ - имя свойства фильтра, от которого зависит другое свойство,
		/// а значение - список кортежей: имя свойства фильтра, которое должно фильтроваться относительно свойства,
		/// имя свойства объекта фильтрации и оператор фильтрации.
		/// </summary>
		protected override Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> GetDependencies()
		{
			// Only Accounts depends on another field: its choices are narrowed to accounts whose
			// Master.AccOwner.Id equals a selected company id.
			return _dependencies ??
				(_dependencies =
					new Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>>
					{
						{
                            nameof(Accounts), new List<Tuple<string, PropertyPathInfo, FilterOperator>>
                                {
                                    new Tuple<string, PropertyPathInfo, FilterOperator>(nameof(Companies), 
                                        new PropertyPathInfo((Expression<Func<Account2Rec, int>>)(e => e.Master.AccOwner.Id)),
                                        FilterOperator.Equal)
                                }
                        },
					});
		}

		/// <summary>
		/// Создать последовательность с описанием создаваемых полей для заполнения фильтра.
		/// </summary>		
		protected override IEnumerable<ParamViewItem> GetFilterItemsForFill()
		{
			// Base items come first, then this model's fields.
			foreach (var item in base.GetFilterItemsForFill())
				yield return item;
		    // Each ++ opens a new row group. Accounts and Companies go in group 1, ReportDate and
		    // Status in 2, and ReportBy, both currencies and QuatationPlace in 3. HideEntries,
		    // OnlyLastComment, SubtotalBy and SortBy go in 4.
		    byte rowGroupNumber = 1;
            yield return new ParamViewItem
                           {
                               Name = nameof(Accounts),
                               PropertyPath = new PropertyPathInfo(typeof (Account2Rec)),
                               Text = typeof (Account2Rec).GetEntityCaption(),
							   AllowMultipleValue = true,
                               RowGroupNumber = rowGroupNumber
                           };
            yield return new ParamViewItem
                           {
                               Name = nameof(Companies),
                               PropertyPath = new PropertyPathInfo(typeof (Company2Rec)),
                               Text = typeof (Company2Rec).GetEntityCaption(),
							   AllowMultipleValue = true,
                               RowGroupNumber = rowGroupNumber
                           };
		    // ReportDate is the only field here marked as required.
		    yield return new ParamViewItem
		    {
		        Name = nameof(ReportDate),
		        PrmType = typeof(DateTime).FullName,
		        Text = SR.ReportDate,
		        RowGroupNumber = ++rowGroupNumber,
                IsRequired = true
            };
		    yield return new ParamViewItem
		    {
                Name = nameof(Status),
                PrmType = typeof (RecSummaryPortletStatus).AssemblyQualifiedName,
                Text = SR.Status,
                AllowMultipleValue = false,
                AllowEmptyValue = false,
                RowGroupNumber = rowGroupNumber
		    };
		    yield return new ParamViewItem
		    {
                Name = nameof(ReportBy),
                PrmType = typeof(RecSummaryPortletReportBy).AssemblyQualifiedName,
                Text = SR.ReportBy,
                AllowMultipleValue = false,
                AllowEmptyValue = false,
                RowGroupNumber = ++rowGroupNumber
		    };
            yield return new ParamViewItem
            {
                Name = nameof(ReportCurrency),
                PropertyPath = new PropertyPathInfo(typeof (Currency)),
                Text = SR.ReportCurrency,
                RowGroupNumber = rowGroupNumber
            };
            yield return new ParamViewItem
            {
                Name = nameof(ReferenceCurrency),
                PropertyPath = new PropertyPathInfo(typeof (Currency)),
                Text = SR.ReferenceCurrency,
                RowGroupNumber = rowGroupNumber
            };
            yield return new ParamViewItem
            {
                Name = nameof(QuatationPlace),
                PropertyPath = new PropertyPathInfo(typeof (QuotationPlace)),
                Text = typeof (QuotationPlace).GetEntityCaption(),
                RowGroupNumber = rowGroupNumber
            };
			yield return new ParamViewItem
						{
							Name = nameof(HideEntries),
							PrmType = typeof(bool).AssemblyQualifiedName,
							Text = SR.HideEntries,
							AllowMultipleValue = false,
							AllowEmptyValue = false,
                            RowGroupNumber = ++rowGroupNumber
						};
            yield return new ParamViewItem
                {
                    Name = nameof(OnlyLastComment),
                    PrmType = typeof(bool).AssemblyQualifiedName,
                    Text = SR.OnlyLastComment,
                    AllowMultipleValue = false,
                    AllowEmptyValue = false,
                    RowGroupNumber = rowGroupNumber
                };
			yield return new ParamViewItem
			{
                Name = nameof(SubtotalBy),
                PrmType = typeof (RecSummaryPortletSubtotalBy).AssemblyQualifiedName,
				Text = SR.SubtotalBy,
				AllowMultipleValue = false,
				AllowEmptyValue = false,
                RowGroupNumber = rowGroupNumber
			};
			// SortBy is the only enum field that allows several values and an empty value.
			yield return new ParamViewItem
			{
				Name = nameof(SortBy),
                PrmType = typeof (RecSummaryPortletSortBy).AssemblyQualifiedName,
				Text = SR.SortingCriterias,
                AllowMultipleValue = true,
                AllowEmptyValue = true,
                RowGroupNumber = rowGroupNumber
			};
		}

		#endregion
	}
}
