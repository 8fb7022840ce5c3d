using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Setup.CopySchemeConfig
{
    /// <summary>
    /// Which fields of a source record (e.g. a bank transaction) are copied to the target record (a cash flow)
    /// a reconciliation generates or updates, and whether SEPA details, same-named UDFs and numbers go along.
    /// </summary>
    [ClassId("6FFCA0CC-AD54-4864-B331-5928EABE6B45")]
    [MiroLin.BL.EntityConfiguration.Attributes.LookupEntity]
    [DisplayResource(typeof(SR))]
    public class CopyScheme : Entity<long>, ICopyScheme
    {
        public virtual string Name { get; set; }
        public virtual bool IsDefault { get; set; }
        public virtual CopySchemeType CopySchemeType { get; set; }
        public virtual Guid SourceClassId { get; set; }
        public virtual Guid TargetClassId { get; set; }
        public virtual bool CopySepaInfo { get; set; }
        public virtual bool CopyUDFsWithSameName { get; set; }
        /// <summary>When set, every result row is copied, not only those with a discrepancy.</summary>
        public virtual bool CopyNumber { get; set; }
        public virtual ISet<CopySchemeFieldMatch> FieldMatches { get; set; } = new HashSet<CopySchemeFieldMatch>();
    }

    /// <summary>A source field copied to a target field, between two classes given by their class ids.</summary>
    public class CopySchemeFieldMatch : Entity<long>
    {
        public virtual Guid SourceClassId { get; set; }
        public virtual Guid TargetClassId { get; set; }
        public virtual string SourceField { get; set; }
        public virtual string TargetField { get; set; }
        /// <summary>Key of the check or updater (IReconciliationBase.Key) run for this match instead of a plain copy; empty for a copy.</summary>
        public virtual string UpdaterCode { get; set; }
    }
}
