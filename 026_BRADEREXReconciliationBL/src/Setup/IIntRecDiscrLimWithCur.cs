using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Reporting.Filters;
using BRADEREX.Reconciliation.DR.Setup;
using NHibernate;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Localization;
using MiroLin.BL.QueryByCriteria;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.RecEngine.Internal;
using MiroLin.Tools;
using MiroLin.Tools.Serialization;
using NRVA;
using MiroLin.BL.Safety;
using JetBrains.Annotations;
using MiroLin.BL.Types;
using BRADEREX.Reconciliation.BL.Setup.Events;
using MiroLin.BL.Map;
using MiroLin.Tech.BL.RecEngine.QueueProcess;

namespace BRADEREX.Reconciliation.BL.Setup
{
    /// <summary>
    /// Internal discrepancy limit that also carries the currency its amount is in.
    /// </summary>
    public interface IIntRecDiscrLimWithCur : IDiscrepancyLimitInternal
    {
        Currency DiscrCurrency { get; set; }
    }
}
