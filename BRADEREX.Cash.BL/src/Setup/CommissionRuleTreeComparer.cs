/*
 * Orders commission rules in the entity tree with one sort group of nine properties, compared in
 * the order they are added.
 */
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.BL.Validation;
using MiroLin.BL;
using System.ComponentModel.DataAnnotations;
using NHibernate.Validator.Cfg.Loquacious;
using BRADEREX.Cash.BL.Helpers;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode;
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Tree order goes from the most specific owner to the least: account, branch, bank, company,
    /// then the fee, flows and dates.
    /// </summary>
    public class CommissionRuleTreeComparer : EntityTreeComparer<CommissionRule>
    {
        protected override void Init()
        {
            var group = new EntityTreeSortGroup<CommissionRule>();
            group.AddProperty(e => e.Account);
            group.AddProperty(e => e.BankBranch);
            group.AddProperty(e => e.Bank);
            group.AddProperty(e => e.Company);
            group.AddProperty(e => e.Commission);
            // The FlowCodes set is compared before the single Cmnflow flow code.
            group.AddProperty(e => e.FlowCodes);
            group.AddProperty(e => e.Cmnflow);
            group.AddProperty(e => e.StartDate);
            group.AddProperty(e => e.DateEnd);
            // The group is placed ahead of any other group, so these properties decide the order
            // before anything else.
            AddBeforeOtherGroup(group);
        }
    }
}
