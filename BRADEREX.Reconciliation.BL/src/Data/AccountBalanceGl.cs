/*
 * Declares the GL account balance entity as a balance record bound to GlAccount2Rec that adds no
 * members of its own, so all fields and behaviour come from AccountBalanceBaseRec. Its attributes
 * give the display resources and localized entity name, a fixed class identifier and its entity
 * category.
 */
using MiroLin;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using Castle.Windsor;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Envers;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.RecEngine;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Data
{
    /// <summary>
    /// Баланс ГК
    /// </summary>
    [DisplayResource(typeof(MiroLin.Tech.BL.SR), typeof(SR))]
    [DisplayEntityName(nameof(SR.GlAccountBalance), typeof(SR))]
    [ClassId("32A3BC9D-3494-429D-B128-08728078630F")]
    [EntityCategory(typeof(SetupModuleSpecificCategoryRec), EntityUsage.AllPossible, false, 20)]
    public class AccountBalanceGl : AccountBalanceBaseRec<GlAccount2Rec>
    {
        /// <summary>
        /// Parameterless constructor with nothing to set.
        /// </summary>
        public AccountBalanceGl()
        {
        }
    }
}
