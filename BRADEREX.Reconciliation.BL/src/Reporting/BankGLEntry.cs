/*
 * Marks which side an entry comes from, bank or GL; Bank is 0 and therefore the default value of
 * an unset field.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Reporting.Filters;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.BL.Reporting;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using static System.String;
using BSR = BRADEREX.GeneralSetup.BL.SR;

namespace BRADEREX.Reconciliation.BL.Reporting
{
    public enum BankGLEntry
    {
        Bank = 0,
        GL = 1
    }
}
