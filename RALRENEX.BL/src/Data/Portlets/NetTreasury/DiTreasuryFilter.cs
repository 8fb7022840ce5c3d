/*
 * Holds the saved settings of a net-treasury portlet: selected accounts, banks, companies and
 * transaction subcategories, a string date window with its date type, totalization and view type,
 * and three balance-source switches, with every set starting empty.
 */
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Transaction;
using System.Collections.Generic;

namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    [ClassId(classId)]
    [DisplayResource(typeof(SR))]
    [EntityCategory(typeof(SetupAnalysisCategoryDI), EntityUsage.AllPossible)]
    public class DiTreasuryFilter : DiPortletFilterBase<DiTreasuryRights>
    {
        /// <summary>
        /// The ClassId attribute on this class reads this constant, so changing it changes the
        /// class identity.
        /// </summary>
        public const string classId = "D0337D9E-6AB3-48A2-BFC7-DF4370F05056";
        public DiTreasuryFilter() : base("DiTreasuryPortler", typeof(PaymentScheduleBase)) { }

        /// <summary>
        /// The overdraft calculation accepts only Company or Bank for TotalizationBy and throws for
        /// any other value.
        /// </summary>
        public virtual TotalizationBy Totalization { get; set; }

        public virtual CashDateType DateType { get; set; }

        /// <summary>
        /// Dates are kept as strings, so any parsing happens wherever they are used.
        /// </summary>
        public virtual string DateFrom { get; set; }
        public virtual TreasuryReportViewType ViewType { get; set; }
        public virtual string DateTo { get; set; }

        /// <summary>
        /// Each set property starts as an empty set, so a new filter never holds null here.
        /// </summary>
        public virtual ISet<AccountBaseCompany> Accounts { get; set; } = new HashSet<AccountBaseCompany>();

        public virtual ISet<Bank> Banks { get; set; } = new HashSet<Bank>();

        public virtual ISet<Company> Companies { get; set; } = new HashSet<Company>();

        /// <summary>
        /// The three balance sources are all on by default.
        /// </summary>
        public virtual bool UseBankAccountBalance { get; set; } = true;

        public virtual bool UseIntercoAccountBalance { get; set; } = true;

        public virtual bool UseOutstandingBalance { get; set; } = true;

        /// <summary>
        /// Despite its name, this set holds transaction subcategories.
        /// </summary>
        public virtual ISet<DITransactionSubCategory> Categories { get; set; } = new HashSet<DITransactionSubCategory>();
    }
}
