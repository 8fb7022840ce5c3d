/*
 * Setup enums for accounts to reconcile: the direction in which entries are matched, and a flags
 * set saying where the discrepancy limit applies. Both are backed by a byte and carry ClassId and
 * Display attributes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Resources;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.CorrespondenceTable;
using JetBrains.Annotations;
using NHibernate.Envers.Configuration.Attributes;
using MiroLin.BL;
using MiroLin.BL.Localization;
using BSR = BRADEREX.GeneralSetup.BL.SR;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Setup
{
    [ClassId("EF98EEB7-5D23-41F1-8C07-CD4E0789D10B")]
    public enum RecDirectionOptions : byte
    {
        [Display(Name = "RecDirection_Opposit", ResourceType = typeof(SR))]
        OppositDirection = 0,

        [Display(Name = "RecDirection_Same", ResourceType = typeof(SR))]
        SameDirection = 1
    }

    /// <summary>
    /// Indicates if Discrepancy Limit constraint should kept and applied
    /// </summary>
    [ClassId("D5BD2ABF-C863-49BC-B397-E800000D58C6")]
    [Flags]
    public enum DiscrepancyApplicability : byte
    {
        /// <summary>
        /// Flag values combine: 3 means both automatic and manual reconciliation, and 0, which has
        /// no member, means neither.
        /// </summary>
        [Display(Name = "Automatic", ResourceType = typeof(SR))]
        Automatic = 1,

        [Display(Name = "ManualReconciliation", ResourceType = typeof(SR))]
        ManualRec = 2
    }
}
