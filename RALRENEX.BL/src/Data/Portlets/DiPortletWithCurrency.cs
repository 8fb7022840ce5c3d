/*
 * Abstract filter bases for currency-aware portlets, layered on BasePortletFilter.
 * DiPortletWithCurrency adds a quotation place and report and reference currencies.
 * DiPortletFilterBase adds party and currency sets and two display flags. Both constructors only
 * forward their arguments to the base.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Security;
using RALRENEX.BL.Setup.Parties;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Portlets
{
    public abstract class DiPortletWithCurrency<TFRContainer>
        : BasePortletFilter<TFRContainer>
        where TFRContainer : FunctionalRightsContainer
    {
#pragma warning disable CA2214 // Do not call overridable methods in constructors
        protected DiPortletWithCurrency(string entityPathSuffix, Type masterEntity)
#pragma warning restore CA2214 // Do not call overridable methods in constructors
            : base(entityPathSuffix, masterEntity)
        {
        }

        /// <summary>
        /// The quotation place and the two currencies are auto-properties with no initial value, so
        /// each stays null until it is assigned.
        /// </summary>
        public virtual QuotationPlace QuotationPlace
        {
            get;
            set;
        }

        public virtual Currency ReportCcy
        {
            get;
            set;
        }

        public virtual Currency ReferenceCcy
        {
            get;
            set;
        }
    }

    [DisplayResourceAttribute(typeof(SR))]
    public abstract class DiPortletFilterBase<TFRContainer>
        : DiPortletWithCurrency<TFRContainer>
        where TFRContainer : FunctionalRightsContainer
    {
#pragma warning disable CA2214 // Do not call overridable methods in constructors
        protected DiPortletFilterBase(string entityPathSuffix, Type masterEntity)
#pragma warning restore CA2214 // Do not call overridable methods in constructors
            : base(entityPathSuffix, masterEntity)
        {
        }
        
        /// <summary>
        /// The sets start empty rather than null, so code can add to them or count them without a
        /// null check, unless a setter assigns null.
        /// </summary>
        [Display(Name = nameof(SR.ConterParties), ResourceType = typeof(SR))]
        public virtual ISet<PartyBase2DI> ConterParties { get; set; } = new HashSet<PartyBase2DI>();
        
        [Display(Name = nameof(SR.ConterParties), ResourceType = typeof(SR))]
        public virtual ISet<PartyBase2DI> Intermediaries { get; set; } = new HashSet<PartyBase2DI>();

        /// <summary>
        /// Transaction currencies start as an empty set, like the party sets above.
        /// </summary>
        public virtual ISet<Currency> TrnCurrencies { get; set; } = new HashSet<Currency>();


        /// <summary>
        /// Both flags default to false until a caller sets them.
        /// </summary>
        public virtual bool SwitchToChart { get; set; }

        public virtual bool IncludeAmortizationAtDate { get; set; }
    }
}
