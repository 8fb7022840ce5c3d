using System;
using System.ComponentModel.DataAnnotations;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Reporting.Filters;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.BL.Reporting;
using BRADEREX.Reconciliation.BL.Setup.QueryByCriteria;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Local;
using MiroLin.BL.Localization;
using MiroLin.BL.QueryByCriteria;
using MiroLin.BL.Report;
using MiroLin.BL.ReportServices.QueryByCriteria;
using MiroLin.BL.Safety;
using MiroLin.Portal.BL;
using MiroLin.Portal.BL.Portlets.Data.Reporting;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using static System.String;
using BSR = BRADEREX.GeneralSetup.BL.SR;
using MiroLin.Portal.BL.Portlets;
using MiroLin.BL.GeneralSetup.QueryByCriteria;
using MiroLin.Portal.BL.Portlets.QueryByCriteria;

namespace BRADEREX.Reconciliation.BL.Reporting
{
    /// <summary>
    /// Tells whether a report entry comes from the bank side or the general ledger side.
    /// </summary>
    public enum BankGLEntry
    {
        Bank = 0,
        GL = 1
    }
}
