/*
 * Wraps the report layout embedded as LetterToBankDetailedByOperations.rpt in a typed ReportClass,
 * and pairs it with a Component that a report cache uses to build it. The report class names its
 * resource with fixed strings and exposes each layout section through a property that reads it by
 * position. The cache component's CreateReport makes a fresh report and passes along its own Site.
 * Its other members return fixed values and ignore any assignment.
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
    /// Summary description for LetterToBankDetailedByOperations.
    /// </summary>
    public class LetterToBankDetailedByOperations : ReportClass
    {
        /// <summary>
        /// Parameterless constructor; the layout comes from the resource named by ResourceName and
        /// FullResourceName rather than from anything set here.
        /// </summary>
        public LetterToBankDetailedByOperations()
        {
        }

        /// <summary>
        /// Short file name of the embedded layout; the empty setter discards assignments, so the
        /// name stays fixed.
        /// </summary>
        public override String ResourceName
        {
            get { return "LetterToBankDetailedByOperations.rpt"; }
            set { }
        }

        /// <summary>
        /// Always true, and assignments are dropped.
        /// </summary>
        public override Boolean NewGenerator
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Namespace-qualified form of ResourceName, the project namespace followed by the file
        /// name.
        /// </summary>
        public override String FullResourceName
        {
            get { return "AccAuthorization.Reporting.Crystal.LetterToBankDetailedByOperations.rpt"; }
            set { }
        }

        /// <summary>
        /// Each Section property reads ReportDefinition.Sections by position, not by name, so the
        /// number in a property's name is not its index: GroupHeaderSection5 reads index 4 and
        /// GroupFooterSection1 reads index 8. Adding, removing or reordering sections in the .rpt
        /// changes which section each property returns. The two attributes keep these properties
        /// out of the property grid and out of designer code serialization.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section1
        {
            // First section in the layout's order, index 0.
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
        public Section GroupHeaderSection6
        {
            get { return ReportDefinition.Sections [6]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section3
        {
            get { return ReportDefinition.Sections [7]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection1
        {
            get { return ReportDefinition.Sections [8]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection4
        {
            get { return ReportDefinition.Sections [9]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection2
        {
            get { return ReportDefinition.Sections [10]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section4
        {
            get { return ReportDefinition.Sections [11]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section5
        {
            // Last of the thirteen mapped sections, index 12.
            get { return ReportDefinition.Sections [12]; }
        }
    }


    /// <summary>
    /// The toolbox icon is the report.bmp resource found next to the ExportOptions type.
    /// </summary>
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedLetterToBankDetailedByOperations : Component, ICachedReport
    {
        public CachedLetterToBankDetailedByOperations()
        {
        }

        /// <summary>
        /// Fixed at true; the empty setter ignores assignments.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Boolean IsCacheable
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Fixed at false, so each report keeps its own logon information; assignments are ignored.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Boolean ShareDBLogonInfo
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Takes the shared default from CachedReportConstants instead of a report-specific span.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut
        {
            get { return CachedReportConstants.DEFAULT_TIMEOUT; }
            set { }
        }

        /// <summary>
        /// Builds a new report object on every call rather than reusing one, and copies this
        /// component's Site onto it, which is null when the component is not sited.
        /// </summary>
        public virtual ReportDocument CreateReport()
        {
            LetterToBankDetailedByOperations rpt = new LetterToBankDetailedByOperations();
            rpt.Site = Site;

            return rpt;
        }

        /// <summary>
        /// The request is never read, so the result is the same for every request.
        /// </summary>
        public virtual String GetCustomizedCacheKey(RequestContext request)
        {
            //The default cache Key
            return null;
        }
    }
}
