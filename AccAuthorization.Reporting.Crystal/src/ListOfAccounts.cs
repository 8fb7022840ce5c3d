/*
 * Wraps the embedded ListOfAccounts.rpt layout in a typed ReportClass and pairs it with a
 * Component that a report cache uses to create it. Besides nine section properties, the report
 * exposes eleven parameter fields, each read by its position in DataDefinition.ParameterFields.
 * Resource names and the generator flag are constants whose setters ignore input.
 * CachedListOfAccounts reports fixed caching settings and builds a new ListOfAccounts per
 * CreateReport call, passing along its Site.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using System;
using System.ComponentModel;
using System.Drawing;

namespace AccAuthorization.Reporting.Crystal
{
    /// <summary>
    /// Summary description for ListOfAccounts.
    /// </summary>
    public class ListOfAccounts : ReportClass
    {
        /// <summary>
        /// No setup here; the layout is located through ResourceName and FullResourceName.
        /// </summary>
        public ListOfAccounts()
        {
        }

        /// <summary>
        /// Embedded layout file name; the setter discards any value.
        /// </summary>
        public override String ResourceName
        {
            get { return "ListOfAccounts.rpt"; }
            set { }
        }

        /// <summary>
        /// Always true; assignments have no effect.
        /// </summary>
        public override Boolean NewGenerator
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Namespace-qualified resource name, the project namespace joined to the file name.
        /// </summary>
        public override String FullResourceName
        {
            get { return "AccAuthorization.Reporting.Crystal.ListOfAccounts.rpt"; }
            set { }
        }

        /// <summary>
        /// Sections are read by index, not by name: GroupHeaderSection3 reads index 2 while
        /// GroupHeaderSection1 reads index 3. Adding or reordering sections in the .rpt changes
        /// what these properties return. The attributes keep them out of the property grid and
        /// designer serialization.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section1
        {
            // Index 0, the first of nine sections.
            get { return ReportDefinition.Sections [0]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section2
        {
            get { return ReportDefinition.Sections [1]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection3
        {
            get { return ReportDefinition.Sections [2]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection1
        {
            get { return ReportDefinition.Sections [3]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section3
        {
            // Section3 is index 4, between the two headers and the two footers.
            get { return ReportDefinition.Sections [4]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection1
        {
            get { return ReportDefinition.Sections [5]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection3
        {
            get { return ReportDefinition.Sections [6]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section4
        {
            get { return ReportDefinition.Sections [7]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section5
        {
            // Index 8, the last mapped section.
            get { return ReportDefinition.Sections [8]; }
        }

        /// <summary>
        /// Parameter properties index DataDefinition.ParameterFields in the order the .rpt lists
        /// its parameters, from Parameter_Title at 0 to Parameter_AccCode at 10. Inserting or
        /// reordering a parameter in the layout shifts every later property onto a different field,
        /// so Parameter_Bank, now at 2, would return whichever parameter moved there. Each getter
        /// returns the field object itself, and callers work with its values through
        /// IParameterField.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameterField Parameter_Title
        {
            get { return DataDefinition.ParameterFields [0]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameterField Parameter_Copyright
        {
            get { return DataDefinition.ParameterFields [1]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameterField Parameter_Bank
        {
            // Index 2; Bank and Branch sit next to each other at 2 and 3.
            get { return DataDefinition.ParameterFields [2]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameterField Parameter_Branch
        {
            get { return DataDefinition.ParameterFields [3]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameterField Parameter_RIBCode
        {
            // Index 4, between Branch and AccountCategory.
            get { return DataDefinition.ParameterFields [4]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameterField Parameter_AccountCategory
        {
            get { return DataDefinition.ParameterFields [5]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameterField Parameter_ContactName
        {
            // Contact name and telephone are consecutive, at indexes 6 and 7.
            get { return DataDefinition.ParameterFields [6]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameterField Parameter_ContactTel
        {
            get { return DataDefinition.ParameterFields [7]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameterField Parameter_BankDesc
        {
            // The two description fields follow the contact fields, at 8 and 9.
            get { return DataDefinition.ParameterFields [8]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameterField Parameter_CompanyDesc
        {
            get { return DataDefinition.ParameterFields [9]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameterField Parameter_AccCode
        {
            // Index 10, the eleventh and last mapped parameter.
            get { return DataDefinition.ParameterFields [10]; }
        }
    }


    /// <summary>
    /// Shows report.bmp, found next to the ExportOptions type, as the toolbox icon.
    /// </summary>
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedListOfAccounts : Component, ICachedReport
    {
        public CachedListOfAccounts()
        {
        }

        /// <summary>
        /// Fixed at true; the setter ignores assignments.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Boolean IsCacheable
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Fixed at false, so logon information is not shared across reports; assignments are
        /// ignored.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Boolean ShareDBLogonInfo
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Uses the single default timeout from CachedReportConstants.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut
        {
            get { return CachedReportConstants.DEFAULT_TIMEOUT; }
            set { }
        }

        /// <summary>
        /// Creates a new ListOfAccounts on every call and copies this component's Site onto it; the
        /// Site is null when the component has not been sited.
        /// </summary>
        public virtual ReportDocument CreateReport()
        {
            ListOfAccounts rpt = new ListOfAccounts();
            rpt.Site = Site;

            return rpt;
        }

        /// <summary>
        /// Never reads the request, so the result does not vary between requests.
        /// </summary>
        public virtual String GetCustomizedCacheKey(RequestContext request)
        {
            //The default cache Key
            return null;
        }
    }
}
