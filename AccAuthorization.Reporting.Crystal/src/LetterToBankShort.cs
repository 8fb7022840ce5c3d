/*
 * Wraps the embedded LetterToBankShort.rpt layout in a typed ReportClass and adds a cache-facing
 * Component that creates it. The report's resource name, full resource name and generator flag are
 * constant getters whose setters do nothing. Sixteen properties return layout sections by their
 * position in ReportDefinition.Sections. CachedLetterToBankShort reports fixed caching settings
 * and builds a new LetterToBankShort for each CreateReport call, carrying over its Site.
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
    /// Summary description for LetterToBankShort.
    /// </summary>
    public class LetterToBankShort : ReportClass
    {
        /// <summary>
        /// Empty constructor; the layout is found through the resource name properties below.
        /// </summary>
        public LetterToBankShort()
        {
        }

        /// <summary>
        /// File name of the embedded layout; assigning to it has no effect.
        /// </summary>
        public override String ResourceName
        {
            get { return "LetterToBankShort.rpt"; }
            set { }
        }

        /// <summary>
        /// Constant true, and the setter discards values.
        /// </summary>
        public override Boolean NewGenerator
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Full resource name, namespace plus file name, fixed like ResourceName.
        /// </summary>
        public override String FullResourceName
        {
            get { return "AccAuthorization.Reporting.Crystal.LetterToBankShort.rpt"; }
            set { }
        }

        /// <summary>
        /// Sections are looked up by position, so the digits in property names do not give the
        /// index: GroupHeaderSection4 reads index 6 and GroupFooterSection5 reads index 9. Changing
        /// the section list in the .rpt shifts what each property returns. The attributes hide
        /// these from the property grid and from designer serialization.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section1
        {
            // Index 0, the first section.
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
        public Section GroupHeaderSection2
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
        public Section GroupHeaderSection5
        {
            get { return ReportDefinition.Sections [4]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection3
        {
            get { return ReportDefinition.Sections [5]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection4
        {
            // Index 6; the header sections occupy indexes 2 through 7.
            get { return ReportDefinition.Sections [6]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection7
        {
            get { return ReportDefinition.Sections [7]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section3
        {
            // Section3 sits at index 8, between the last header and the first footer.
            get { return ReportDefinition.Sections [8]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection5
        {
            // Footers occupy indexes 9 through 13.
            get { return ReportDefinition.Sections [9]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection3
        {
            get { return ReportDefinition.Sections [10]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection1
        {
            get { return ReportDefinition.Sections [11]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection4
        {
            get { return ReportDefinition.Sections [12]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection2
        {
            get { return ReportDefinition.Sections [13]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section4
        {
            get { return ReportDefinition.Sections [14]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section5
        {
            // Index 15, the last of the sixteen mapped sections.
            get { return ReportDefinition.Sections [15]; }
        }
    }


    /// <summary>
    /// Uses the report.bmp resource next to ExportOptions as the toolbox icon.
    /// </summary>
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedLetterToBankShort : Component, ICachedReport
    {
        public CachedLetterToBankShort()
        {
        }

        /// <summary>
        /// Always true; the empty setter drops assignments.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Boolean IsCacheable
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Always false, so logon information is not shared; assignments are dropped.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Boolean ShareDBLogonInfo
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Uses the shared default timeout from CachedReportConstants.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut
        {
            get { return CachedReportConstants.DEFAULT_TIMEOUT; }
            set { }
        }

        /// <summary>
        /// Returns a fresh LetterToBankShort on each call, never a reused one, with this
        /// component's Site copied onto it; an unsited component passes a null Site.
        /// </summary>
        public virtual ReportDocument CreateReport()
        {
            LetterToBankShort rpt = new LetterToBankShort();
            rpt.Site = Site;

            return rpt;
        }

        /// <summary>
        /// The request argument is not used, so every request gets the same result.
        /// </summary>
        public virtual String GetCustomizedCacheKey(RequestContext request)
        {
            //The default cache Key
            return null;
        }
    }
}
