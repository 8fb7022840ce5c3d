/*
 * Generic base entities for balance impact records. Both fix the status type to
 * ReconciledEntityDefStatus and the balance type to BalTypeRec, and both add a transaction date.
 * The bank and GL impact entities derive from them.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.BL.EntityConfiguration;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.BL.EntityUsage;
using BRADEREX.Reconciliation.BL.Setup;
using AutoMapper;
using System.Web.Http;

namespace BRADEREX.Reconciliation.BL.Data
{
    /// <summary>
    /// This variant takes an account type with an Int64 id and an origin type that implements
    /// IOrigin.
    /// </summary>
    public class BalanceImpactBelsaNia<TAcc, TOrigin> : BalanceImpactBase<TAcc, TOrigin, ReconciledEntityDefStatus, BalTypeRec>
        where TAcc : IEntity<Int64>
        where TOrigin : IOrigin
    {
        /// <summary>
        /// Virtual like the other persisted members, so NHibernate can proxy it.
        /// </summary>
        public virtual DateTime TrnDate { get; set; }        
    }

    /// <summary>
    /// Same as BalanceImpactBelsaNia but without the origin type parameter.
    /// </summary>
    [DisplayResource(typeof(SR))]
    public class BalanceImpactBelsaNia2<TAcc> : BalanceImpactBase2<TAcc, ReconciledEntityDefStatus, BalTypeRec>
        where TAcc : IEntity<Int64>        
    {
        public virtual DateTime TrnDate { get; set; }
    }
}
