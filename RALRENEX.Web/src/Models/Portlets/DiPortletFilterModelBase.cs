/*
 * Converts between a portlet filter entity and the string properties a grid filter model exposes.
 * FillFilterEntity parses the strings into the entity's collections and objects. SetRegularValues
 * writes the entity's values back as strings. The three Get methods turn the single-value strings
 * into loaded entities, using repository lookups or configured defaults. The derived model
 * supplies the concrete filter type, which must have a parameterless constructor.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tools;
using RALRENEX.BL;
using RALRENEX.BL.Data.Portlets;
using RALRENEX.BL.Setup.Parties;
using ALRIMEX.Web.Main.Models.SimpleGrid;

namespace RALRENEX.Web.Models.Portlets
{
	public abstract class DiPortletFilterModelBase<TFltrBase, TRights> : SimpleGridFilterModel<TFltrBase>
		where TFltrBase : DiPortletFilterBase<TRights>, new()
		where TRights : FunctionalRightsContainer
	{
		protected DiPortletFilterModelBase()
		{
		}

		/// <summary>
		/// Rejects null before handing the filter to the base class's InitByFilterEntity.
		/// </summary>
		protected DiPortletFilterModelBase(TFltrBase filter)
		{
			if (filter == null)
			{
				throw new ArgumentNullException("filter");
			}

			InitByFilterEntity(filter);
		}
		
		/// <summary>
		/// ConterParties, Intermediaries and TrnCurrencies hold collections in the string form of
		/// ParseCollectionToString; QuotationPlace and the currency properties each hold a single
		/// id.
		/// </summary>
		public string ConterParties { get; set; }

		public string Intermediaries { get; set; }

        public string TrnCurrencies { get; set; }

        public string SwitchToChart { get; set; }

        public string QuotationPlace { get; set; }

        public string ReportCcy { get; set; }

        [Display(Name = "ReferenceCcy", ResourceType = typeof(RALRENEX.BL.SR))]
        public string ReferenceCcy { get; set; }

        /// <summary>
        /// Reuses dest when one is given, so any filter value not written here keeps what dest
        /// already had; otherwise it starts from a new TFltrBase.
        /// </summary>
        protected override TFltrBase FillFilterEntity(TFltrBase dest = null)
        {
            var res = dest ?? new TFltrBase();
            // TFltrBase derives from DiPortletWithCurrency through DiPortletFilterBase, so this
            // cast always holds.
            var resWithCurrency = (DiPortletWithCurrency<TRights>)res;

            // Each string is parsed into the filter's existing collection object, keyed by string
            // for currencies and by int for parties.
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<Currency, string>(TrnCurrencies, res.TrnCurrencies);
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<PartyBase2DI, int>(ConterParties, res.ConterParties);
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<PartyBase2DI, int>(Intermediaries, res.Intermediaries);

            // These go through the Get methods, so a blank or unparsable model value falls back to
            // the default from settings rather than to a repository lookup.
            resWithCurrency.QuotationPlace = GetQuotationPlace();
            resWithCurrency.ReportCcy = GetReportCcy();
            resWithCurrency.ReferenceCcy = GetReferenceCcy();

            bool isChart;

            // Only a parsable value overwrites SwitchToChart; null or text such as "yes" leaves
            // the flag as it was. bool.TryParse ignores case, so the lower-case "true" written by
            // SetRegularValues reads back as true.
            if (bool.TryParse(SwitchToChart, out isChart))
                res.SwitchToChart = isChart;

            return res;
        }

        protected override void SetRegularValues<T>(T filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }

            // The conversion goes through object so the generic T can be cast to TFltrBase; a
            // filter of any other type throws InvalidCastException here.
            var f = (TFltrBase)(object)filter;
            var fWithCurrency = (DiPortletWithCurrency<TRights>)f;

            ConterParties = SimpleFilterModelHelper.ParseCollectionToString(f.ConterParties);
            TrnCurrencies = SimpleFilterModelHelper.ParseCollectionToString(f.TrnCurrencies);
            Intermediaries = SimpleFilterModelHelper.ParseCollectionToString(f.Intermediaries);
            // Without a reference currency on the filter, the default area's reference currency is
            // used. It stays null if the setting or its currency is null.
            ReferenceCcy = fWithCurrency.ReferenceCcy?.Id
                ?? IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency?.Id;
            // Unlike the reference currency and the quotation place, a missing report currency
            // keeps the model's current ReportCcy instead of loading a default.
            ReportCcy = fWithCurrency.ReportCcy?.Id ?? ReportCcy;
            // The id is written with invariant formatting, so GetQuotationPlace can parse it back
            // with int.TryParse.
            QuotationPlace = fWithCurrency.QuotationPlace?.Id.ToStringInvariant()
                ?? IocContainer.Get<DefaultQPSetting>().Value?.Id.ToStringInvariant();
            // For example, true becomes "True" through ToString and is stored as "true".
            SwitchToChart = f.SwitchToChart.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Trims the id before the repository lookup. A null, empty or whitespace-only ReportCcy
        /// returns the default area's reference currency instead, which may itself be null. This
        /// method is virtual, unlike the other two lookups.
        /// </summary>
        public virtual Currency GetReportCcy()
        {
            return !string.IsNullOrWhiteSpace(ReportCcy) 
                ? IocContainer.Get<IRepository<Currency, string>>().Get(ReportCcy.Trim(), EagerLoadingMode.FirstLevelRelations)
                : IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency;
        }

        /// <summary>
        /// Follows the same rules as GetReportCcy, but reads ReferenceCcy.
        /// </summary>
        public Currency GetReferenceCcy()
        {
            return !string.IsNullOrWhiteSpace(ReferenceCcy)
                ? IocContainer.Get<IRepository<Currency, string>>().Get(ReferenceCcy.Trim(), EagerLoadingMode.FirstLevelRelations)
                : IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency;
        }

        /// <summary>
        /// Any value int.TryParse accepts is looked up by id; for example, "12" loads quotation
        /// place 12. Null, empty or "abc" returns the default quotation place setting's value
        /// instead.
        /// </summary>
        public QuotationPlace GetQuotationPlace()
        {
            int qpid;
            if (int.TryParse(QuotationPlace, out qpid))
                return IocContainer.Get<IRepository<QuotationPlace, int>>().Get(qpid, EagerLoadingMode.FirstLevelRelations);
            return IocContainer.Get<DefaultQPSetting>().Value;
        }
    }
}
